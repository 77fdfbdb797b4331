// The host's part, as the Unity scene and player would do it: builds the scene's objects, runs the
// frame loop and turns lines of input into touches, keys and text answers.
//   dotnet run --project example -- [--width W] [--height H] [--platform android|iphone] [--data DIR] [steps.txt]
using System;
using System.IO;
using UnityEngine;

namespace example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string steps = null;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--width": Screen.width = int.Parse(args[++i]); break;
					case "--height": Screen.height = int.Parse(args[++i]); break;
					case "--platform": Application.platform = Platform(args[++i].ToLowerInvariant()); break;
					case "--data": Application.persistentDataPath = args[++i]; break;
					default: steps = args[i]; break;
				}
			}
			GameHost host = new GameHost(Console.Out);
			using (TextReader input = steps == null ? Console.In : new StreamReader(steps))
			{
				host.Run(input);
			}
			return 0;
		}

		private static RuntimePlatform Platform(string name)
		{
			return name == "android" ? RuntimePlatform.Android : name == "iphone" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WindowsPlayer;
		}
	}
}
