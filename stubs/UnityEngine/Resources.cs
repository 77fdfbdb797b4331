// Stand-in for the Unity engine (not the real engine): assets read from the folder "Resources"
// beside the running assembly. A path has no extension and matches a file of any extension
// (name compared without case). By extension: .png/.jpg/.jpeg give a Texture2D, .ogg/.mp3/.wav/
// .aif/.aiff an AudioClip, .guiskin a GUISkin, anything else a TextAsset. Sprites and animator
// controllers are never made. Missing assets give null (LoadAll: an empty array).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static string root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string file in sorted(dir))
			{
				if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)
					&& typeof(T).IsAssignableFrom(kindOf(file)))
				{
					return (T)create(file);
				}
			}
			return null;
		}

		/// <summary>Every asset of type T directly in the folder.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Path.Combine(root, path);
			if (Directory.Exists(dir))
			{
				foreach (string file in sorted(dir))
				{
					if (!file.EndsWith(".meta") && typeof(T).IsAssignableFrom(kindOf(file)))
					{
						list.Add((T)create(file));
					}
				}
			}
			return list.ToArray();
		}

		private static string[] sorted(string dir)
		{
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}

		private static Type kindOf(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
				case ".jpg":
				case ".jpeg":
					return typeof(Texture2D);
				case ".ogg":
				case ".mp3":
				case ".wav":
				case ".aif":
				case ".aiff":
					return typeof(AudioClip);
				case ".guiskin":
					return typeof(GUISkin);
				default:
					return typeof(TextAsset);
			}
		}

		private static Object create(string file)
		{
			Type kind = kindOf(file);
			Object o;
			if (kind == typeof(Texture2D))
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(File.ReadAllBytes(file));
				o = t;
			}
			else if (kind == typeof(TextAsset))
			{
				o = new TextAsset(File.ReadAllBytes(file));
			}
			else
			{
				o = (Object)Activator.CreateInstance(kind, true);
			}
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}

	public class TextAsset : Object
	{
		private byte[] bytes_;

		internal TextAsset(byte[] bytes)
		{
			bytes_ = bytes;
		}

		public byte[] bytes
		{
			get { return bytes_; }
		}

		/// <summary>UTF-8 (a byte order mark is dropped).</summary>
		public string text
		{
			get { return new StreamReader(new MemoryStream(bytes_), System.Text.Encoding.UTF8).ReadToEnd(); }
		}
	}

	public sealed class AudioClip : Object
	{
		private AudioClip()
		{
		}

		/// <summary>In seconds; the stand-in plays nothing, so 0.</summary>
		public float length { get { return 0f; } }
	}

	public sealed class Sprite : Object
	{
		private Sprite()
		{
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}
}
