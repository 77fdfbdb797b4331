using System;
using System.Diagnostics;
using System.IO;

namespace Appli.Tests
{
	/// <summary>Runs the program from its start (example/, the host's part) on lines of input, in a process of
	/// its own with a fresh persistent data folder, and gives back what it printed.</summary>
	public sealed class GameRun : IDisposable
	{
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "appli-test-" + Guid.NewGuid().ToString("N"));

		/// <summary>Environment variables set on the program's process (e.g. HTTP_PROXY).</summary>
		public readonly System.Collections.Generic.Dictionary<string, string> Environment = new System.Collections.Generic.Dictionary<string, string>();

		public string Run(string steps, params string[] options)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, steps);
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
			start.ArgumentList.Add("--data");
			start.ArgumentList.Add(DataDir);
			foreach (string o in options)
			{
				start.ArgumentList.Add(o);
			}
			start.ArgumentList.Add(file);
			foreach (var e in Environment) start.Environment[e.Key] = e.Value;
			using (Process p = Process.Start(start))
			{
				p.ErrorDataReceived += (s, e) => { };
				p.BeginErrorReadLine();
				string output = p.StandardOutput.ReadToEnd();
				if (!p.WaitForExit(300000))
				{
					p.Kill();
				}
				File.Delete(file);
				return output;
			}
		}

		/// <summary>Steps that open the menu (soft key 2), move the main focus down by main, open it, then its sub entry sub.</summary>
		public static string Menu(int main, int sub)
		{
			return "key soft2\nwait 5\n" + string.Concat(System.Linq.Enumerable.Repeat("key down\n", main)) + "key select\nwait 5\n"
				+ string.Concat(System.Linq.Enumerable.Repeat("key down\n", sub)) + "key select\nwait 10\n";
		}

		/// <summary>The bytes of one record of the persistent record store RS_SYSTEM.</summary>
		public byte[] Record(int rec)
		{
			return File.ReadAllBytes(Path.Combine(DataDir, "rs0", rec + ".rec"));
		}

		public void Dispose()
		{
			if (Directory.Exists(DataDir))
			{
				Directory.Delete(DataDir, true);
			}
		}
	}
}
