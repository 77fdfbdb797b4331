/*
 * Reads a byte array through a BinaryReader over a MemoryStream. read returns -1 only when no
 * bytes remain for a nonzero request.
 */
using System.IO;

namespace mySystem.io
{
	internal class ByteArrayInputStream : InputStream
	{
		public ByteArrayInputStream( byte[] buf)
		{
			reader_ = new BinaryReader( new MemoryStream( buf));
		}

		public override int read(byte[] b)
		{
			return read(b, 0, b.Length);
		}
		
		public override int read(byte[] b, int off, int len)
		{
			int n = reader_.Read(b, off, len);
			return (n == 0 && len > 0) ? -1 : n;

		}
		
		public override void close()
		{
			reader_.BaseStream.Close();
		}

		public long skip(long n)
		{
			return reader_.ReadBytes( (int)n).Length;
		}
	}
}
