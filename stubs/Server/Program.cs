// Stand-in for the game's servers: starts StubServer on 127.0.0.1 (--port N) until stopped.
using System;
using System.Threading;

namespace StubServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 8080;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
			}
			StubServer server = new StubServer();
			server.Start(port);
			Console.WriteLine("stand-in server on 127.0.0.1:" + server.Port + "; set HTTP_PROXY=http://127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
