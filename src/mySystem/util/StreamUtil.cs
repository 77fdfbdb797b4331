/*
 * Reads and writes raw bytes, 4-byte ints and 8-byte longs on the project's stream types. Writers
 * emit multi-byte values most significant byte first. A length-prefixed array is an int count
 * followed by the bytes, which is the form read(input, true) expects.
 */
using mySystem.io;
using System;

namespace mySystem.util
{
	internal class StreamUtil
	{
		private StreamUtil()
		{
		}
		
		/// <summary>
		/// Keeps reading until exactly size bytes are collected. A read returning 0 or less ends
		/// the loop, and a short total throws with the requested and read counts.
		/// </summary>
		public static byte[] read(InputStream input, int size)
		{
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			byte[] array = new byte[size];
			int num = 0;
			int i = 0;
			while (i < size)
			{
				num = input.read(array, 0, size - i);
				if (num <= 0)
				{
					break;
				}
				i += num;
				if (0 < num)
				{
					byteArrayOutputStream.write(array, 0, num);
				}
			}
			if (i < size)
			{
				throw new Exception("request[" + size + "] read[" + i + "]");
			}
			array = null;
			return byteArrayOutputStream.toByteArray();
		}
		
		/// <summary>
		/// サイズの登録状態により変動させて、入力ストリームからバイト配列を読み込む。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <param name="size">バイト配列サイズ</param>
		/// <returns>バイト配列</returns>
		public static byte[] read(InputStream input, bool size)
		{
			// true reads a 4-byte length and then that many bytes; false reads to the end of the
			// stream.
			if (size)
			{
				return read(input, readInt(input));
			}
			return read(input);
		}
		
		/// <summary>
		/// サイズを登録せずに、入力ストリームからバイト配列を読み込む。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <returns>バイト配列</returns>
		public static byte[] read(InputStream input)
		{
			// Collects bytes in 1024-byte reads until a read returns 0 or less.
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			byte[] b = new byte[1024];
			while (true)
			{
				int num = input.read(b, 0, b.Length);
				if (num <= 0)
				{
					break;
				}
				if (0 < num)
				{
					byteArrayOutputStream.write(b, 0, num);
				}
			}
			return byteArrayOutputStream.toByteArray();
		}
		
		/// <summary>
		/// 入力ストリームからデータを読み込み、byte値を返す。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <returns>入力されたデータを返す</returns>
		public static byte readByte(InputStream input)
		{
			byte[] array = read(input, 1);
			return array[0];
		}
		
		/// <summary>
		/// 入力ストリームからデータを読み込み、int値に変換して返す。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <returns>変換されたint値</returns>
		public static int readInt(InputStream input)
		{
			byte[] array = read(input, 4);
			return EncodeUtil.byteAryToInt(array);
		}
		
		/// <summary>
		/// 入力ストリームからデータを読み込み、long値に変換して返す。
		/// </summary>
		/// <param name="input">入力ストリーム</param>
		/// <returns>変換されたlong値</returns>
		public static long readLong(InputStream input)
		{
			byte[] array = read(input, 8);
			return EncodeUtil.byteAryToLong(array);
		}
		
		/// <summary>
		/// With size set, the length goes first as a 4-byte int; an empty array writes only that
		/// prefix.
		/// </summary>
		public static void write(OutputStream os, byte[] data, bool size)
		{
			if (size)
			{
				writeInt(os, data.Length);
			}
			if (0 < data.Length)
			{
				os.write(data);
			}
		}
		
		public static void writeByte(OutputStream os, byte data)
		{
			os.write((int)data);
		}

		/// <summary>
		/// Big-endian order: 0x01020304 is written as the bytes 01, 02, 03, 04.
		/// </summary>
		public static void writeInt(OutputStream os, int data)
		{
			os.write((int)((byte)(data >> 24 & 255)));
			os.write((int)((byte)(data >> 16 & 255)));
			os.write((int)((byte)(data >> 8 & 255)));
			os.write((int)((byte)(data & 255)));
		}
		
		public static void writeLong(OutputStream os, long data)
		{
			os.write((int)((byte)(data >> 56 & 255L)));
			os.write((int)((byte)(data >> 48 & 255L)));
			os.write((int)((byte)(data >> 40 & 255L)));
			os.write((int)((byte)(data >> 32 & 255L)));
			os.write((int)((byte)(data >> 24 & 255L)));
			os.write((int)((byte)(data >> 16 & 255L)));
			os.write((int)((byte)(data >> 8 & 255L)));
			os.write((int)((byte)(data & 255L)));
		}
	}
}
