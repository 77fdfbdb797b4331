namespace mySystem.io
{
	/// <summary>
	/// Byte array and number conversion, big-endian (the first byte is the most significant).
	/// </summary>
	public class EncodeUtil
	{
		private EncodeUtil()
		{
		}

		/// <summary>
		/// Example: 00 00 01 02 gives 258.
		/// </summary>
		public static int byteAryToInt(byte[] b)
		{
			return ((b[0] & 0xff) << 24) | ((b[1] & 0xff) << 16) | ((b[2] & 0xff) << 8) | (b[3] & 0xff);
		}

		public static long byteAryToLong(byte[] b)
		{
			long v = 0;
			for (int i = 0; i < 8; i++)
			{
				v = (v << 8) | (long)(b[i] & 0xff);
			}
			return v;
		}

		public static byte[] intToByteAry(int v)
		{
			return new byte[] {
				(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v
			};
		}
	}
}
