/*
 * Computes a CRC-64 of a byte array: the first call builds a 256-entry table, one entry per byte
 * value, and each input byte then costs one table lookup, a shift and an XOR.
 */
namespace mySystem.util
{
	/// <summary>
	/// CRC-64 (ECMA-182 polynomial, reflected; initial and final value all ones).
	/// </summary>
	public class CRC64
	{
		private static readonly ulong POLY = 0xC96C5795D7870F42UL;
		private static ulong[] table_;

		private CRC64()
		{
		}

		public static long getValue(byte[] data)
		{
			if (table_ == null)
			{
				ulong[] t = new ulong[256];
				for (int i = 0; i < 256; i++)
				{
					ulong c = (ulong)i;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? (c >> 1) ^ POLY : c >> 1;
					}
					t[i] = c;
				}
				table_ = t;
			}
			ulong crc = ulong.MaxValue;
			for (int i = 0; i < data.Length; i++)
			{
				crc = table_[(crc ^ data[i]) & 0xff] ^ (crc >> 8);
			}
			// The unchecked cast keeps all 64 bits, so a checksum whose top bit is set comes back
			// as a negative long.
			return unchecked((long)~crc);
		}
	}
}
