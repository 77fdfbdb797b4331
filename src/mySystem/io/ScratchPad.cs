using System;
using System.IO;
using bririlin.unity.util;

namespace mySystem.io
{
	/// <summary>
	/// DoJa-style scratch pads: one persistent byte area per pad number, kept as a file under
	/// the persistent data path. A pad grows when written past its end.
	/// </summary>
	public class ScratchPad
	{
		private ScratchPad()
		{
		}

		private static string _path(int sp)
		{
			return Path.Combine(UnityEngine.Application.persistentDataPath, "sp" + sp + ".bin");
		}

		/// <summary>
		/// 0 for a pad never written.
		/// </summary>
		public static int getSPSize(int sp)
		{
			FileInfo fi = new FileInfo(_path(sp));
			return fi.Exists ? (int)fi.Length : 0;
		}

		/// <summary>
		/// Throws when fewer than len bytes are stored from off.
		/// </summary>
		public static byte[] readByteArray(int sp, int off, int len)
		{
			byte[] data = new byte[len];
			using (FileStream fs = new FileStream(_path(sp), FileMode.Open, FileAccess.Read))
			{
				fs.Seek(off, SeekOrigin.Begin);
				fs.ReadExactly(data, 0, len);
			}
			return data;
		}

		public static void writeByteArray(int sp, int off, byte[] data)
		{
			try
			{
				Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
				using (FileStream fs = new FileStream(_path(sp), FileMode.OpenOrCreate, FileAccess.Write))
				{
					fs.Seek(off, SeekOrigin.Begin);
					fs.Write(data, 0, data.Length);
				}
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				throw new NotPermitException(NotPermitException.PermissionType.Storage, "ScratchPad.writeByteArray", e);
			}
		}
	}
}
