using System;
using System.Text;
using mySystem.ui;
using mySystem.util;

namespace mySystem.io
{
	/// <summary>
	/// Resource loading, network access and the "Sp" (scratch pad style) serialisation of save
	/// data. Sp format: int and long big-endian; arrays and strings start with an int count (-1
	/// for null); a string is its UTF-8 bytes.
	/// </summary>
	public class MyConnection
	{
		private MyConnection()
		{
		}

		/// <summary>
		/// Decodes each named entry of the archive as an image, in the order of names.
		/// </summary>
		public static Image[] loadImageArray(JarInflater ji, string[] names)
		{
			Image[] images = new Image[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				images[i] = Image.load(ji.getData(names[i]));
				images[i].setName(names[i]);
			}
			return images;
		}

		/// <summary>
		/// The entry as UTF-8 text split on sep (items trimmed, empty ones kept); null when the
		/// entry is missing.
		/// </summary>
		public static string[] loadStringArray(JarInflater ji, string name, string sep)
		{
			byte[] data = ji.getData(name);
			if (data == null)
			{
				return null;
			}
			return StringUtil.split(StringUtil.getString(data), sep);
		}

		public static byte[] connect(string url, byte[] data, bool post)
		{
			return Http.connect(url, data, post);
		}

		public static void streamSafeClose(InputStream input)
		{
			if (input == null)
			{
				return;
			}
			try
			{
				input.close();
			}
			catch (Exception e)
			{
				Log.println(e);
			}
		}

		public static void streamSafeClose(OutputStream output)
		{
			if (output == null)
			{
				return;
			}
			try
			{
				output.close();
			}
			catch (Exception e)
			{
				Log.println(e);
			}
		}

		public static void writeIntToSp(DataOutputStream dos, int value)
		{
			dos.writeInt(value);
		}

		public static void writeLongToSp(DataOutputStream dos, long value)
		{
			dos.writeLong(value);
		}

		public static void writeIntArrayToSp(DataOutputStream dos, int[] values)
		{
			if (values == null)
			{
				dos.writeInt(-1);
				return;
			}
			dos.writeInt(values.Length);
			for (int i = 0; i < values.Length; i++)
			{
				dos.writeInt(values[i]);
			}
		}

		public static void writeStringToSp(DataOutputStream dos, string value)
		{
			if (value == null)
			{
				dos.writeInt(-1);
				return;
			}
			byte[] b = Encoding.UTF8.GetBytes(value);
			dos.writeInt(b.Length);
			dos.write(b);
		}

		public static void writeStringArrayToSp(DataOutputStream dos, string[] values)
		{
			if (values == null)
			{
				dos.writeInt(-1);
				return;
			}
			dos.writeInt(values.Length);
			for (int i = 0; i < values.Length; i++)
			{
				writeStringToSp(dos, values[i]);
			}
		}

		public static int readIntFromSp(DataInputStream dis)
		{
			return dis.readInt();
		}

		public static long readLongFromSp(DataInputStream dis)
		{
			return dis.readLong();
		}

		public static int[] readIntArrayFromSp(DataInputStream dis)
		{
			int n = dis.readInt();
			if (n < 0)
			{
				return null;
			}
			int[] values = new int[n];
			for (int i = 0; i < n; i++)
			{
				values[i] = dis.readInt();
			}
			return values;
		}

		/// <summary>
		/// Reads a string written by writeStringToSp (the name is the callers').
		/// </summary>
		public static string readStringToSp(DataInputStream dis)
		{
			int n = dis.readInt();
			if (n < 0)
			{
				return null;
			}
			return StringUtil.getString(StreamUtil.read(dis, n));
		}

		public static string[] readStringArrayFromSp(DataInputStream dis)
		{
			int n = dis.readInt();
			if (n < 0)
			{
				return null;
			}
			string[] values = new string[n];
			for (int i = 0; i < n; i++)
			{
				values[i] = readStringToSp(dis);
			}
			return values;
		}
	}
}
