// The host's part of a scene: the camera object (Camera, MyCamera, FirstScript) and the app object
// (MyCanvas, then AppliMain, so that the canvas starts first as the scene's script order sets it),
// then one UnityEngine.Host.Frame() a frame; the game paces itself at 20 frames a second.
using System;
using System.IO;
using UnityEngine;

namespace example
{
	public class GameHost
	{
		private readonly TextWriter out_;

		public GameHost(TextWriter output)
		{
			out_ = output;
			GameObject camera = new GameObject("Main Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<MyCamera>();
			camera.AddComponent<FirstScript>();
			GameObject app = new GameObject("Appli");
			app.AddComponent<mySystem.ui.MyCanvas>();
			app.AddComponent<appli.main.AppliMain>();
		}

		/// <summary>True once the game has ended (its form stack is empty after it started).</summary>
		public bool Ended
		{
			get { return Host.frameCount > 1 && form.FormManager.getInstance().getFormsNum() == 0; }
		}

		/// <summary>Runs the lines of input until they end, "quit", or the game ends.</summary>
		public void Run(TextReader input)
		{
			string line;
			while (!Ended && (line = input.ReadLine()) != null)
			{
				if (!Step(line))
				{
					break;
				}
			}
		}

		/// <summary>Carries out one line of input; false on "quit".</summary>
		public bool Step(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				return true;
			}
			switch (w[0])
			{
				case "wait": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
				case "tap": Tap(int.Parse(w[1]), int.Parse(w[2])); break;
				case "drag": Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4])); break;
				case "pinch": Pinch(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3]), int.Parse(w[4])); break;
				case "key": Key(w[1]); break;
				case "hold": Input.setKey(KeyOf(w[1]), true); break;
				case "release": Input.setKey(KeyOf(w[1]), false); break;
				case "text": BririlinPlugin.MainPanel.setHostAnswer(line.Trim().Substring(4).Trim()); Frames(2); break;
				case "screen": out_.Write(Screen()); break;
				case "quit": return false;
				default: out_.WriteLine("unknown input: " + line); break;
			}
			return true;
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Ended; i++)
			{
				Host.Frame();
			}
		}

		/// <summary>A touch at (x, y), screen pixels from the top left: down for one frame, then up.</summary>
		public void Tap(int x, int y)
		{
			Press(x, y);
			Host.setTap(x, y);
			Frames(1);
			Input.setMouseButton(0, false);
			Frames(2);
		}

		public void Drag(int x1, int y1, int x2, int y2)
		{
			const int steps = 5;
			Press(x1, y1);
			Frames(1);
			for (int i = 1; i <= steps; i++)
			{
				Input.setMousePosition(x1 + (x2 - x1) * i / steps, UnityEngine.Screen.height - (y1 + (y2 - y1) * i / steps));
				Frames(1);
			}
			Input.setMouseButton(0, false);
			Frames(2);
		}

		/// <summary>Two touches level about (x, y) moving from d1 to d2 apart over a few frames, then lifted.</summary>
		public void Pinch(int x, int y, int d1, int d2)
		{
			const int steps = 5;
			float uy = UnityEngine.Screen.height - y;
			float prev = d1;
			for (int i = 0; i <= steps; i++)
			{
				float d = d1 + (d2 - d1) * i / (float)steps;
				float m = (d - prev) / 2;
				Input.setTouches(new Touch { position = new Vector2(x - d / 2, uy), deltaPosition = new Vector2(-m, 0) },
					new Touch { position = new Vector2(x + d / 2, uy), deltaPosition = new Vector2(m, 0) });
				prev = d;
				Frames(1);
			}
			Input.setTouches();
			Frames(2);
		}

		private void Press(int x, int y)
		{
			Input.setMousePosition(x, UnityEngine.Screen.height - y);
			Input.setMouseButton(0, true);
		}

		/// <summary>A key held for one frame, then let go.</summary>
		public void Key(string name)
		{
			KeyCode code = KeyOf(name);
			Input.setKey(code, true);
			Frames(1);
			Input.setKey(code, false);
			Frames(2);
		}

		private static KeyCode KeyOf(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "select": return KeyCode.Return;
				case "soft1": return KeyCode.F1;
				case "soft2": return KeyCode.F2;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "back": return KeyCode.Escape;
				case "menu": return KeyCode.Menu;
				case "*": return KeyCode.Asterisk;
				case "#": return KeyCode.Hash;
			}
			if (name.Length == 1 && char.IsDigit(name[0]))
			{
				return KeyCode.Alpha0 + (name[0] - '0');
			}
			throw new ArgumentException("unknown key: " + name);
		}

		/// <summary>The texts the last frame drew with their positions, the dialogs shown and the top form.</summary>
		public string Screen()
		{
			StringWriter w = new StringWriter();
			bririlin.unity.form.FormBase top = form.FormManager.getInstance().getTopForm();
			w.WriteLine("form: " + (top == null ? "(none)" : top.GetType().Name));
			System.Collections.Generic.List<GUI.Record> shown = new System.Collections.Generic.List<GUI.Record>();
			foreach (GUI.Record r in GUI.records)
			{
				// Outlined text is drawn several times a pixel or two apart: print it once.
				if (r.kind != "Texture" && !string.IsNullOrEmpty(r.text)
					&& !shown.Exists(o => o.text == r.text && Math.Abs(o.rect.x - r.rect.x) <= 4 && Math.Abs(o.rect.y - r.rect.y) <= 4))
				{
					shown.Add(r);
					w.WriteLine(r.kind.ToLowerInvariant() + " " + (int)r.rect.x + "," + (int)r.rect.y + " " + r.text.Replace("\n", "\\n"));
				}
			}
			return w.ToString();
		}
	}
}
