/*
 * Collects bytes in a MemoryStream, keeping only the low 8 bits of each int written; toByteArray
 * copies out what was written.
 */
using System.IO;

namespace mySystem.io
{
	internal class ByteArrayOutputStream : OutputStream
	{
		public ByteArrayOutputStream()
		{
			writer_ = new BinaryWriter(new MemoryStream());
		}
		
		public override void write(int b)
		{
			writer_.Write( (byte)(b & 0xff));
		}
		
		public byte[] toByteArray()
		{
			return (writer_.BaseStream as MemoryStream).ToArray();
		}
		
		public override void close()
		{
			writer_.BaseStream.Close();
		}
	}
}
