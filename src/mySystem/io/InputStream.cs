using System.IO;

namespace mySystem.io
{
	/// <summary>
	/// Java-style input stream. Subclasses set reader_; read returns the bytes read, 0 or less
	/// at the end.
	/// </summary>
	public abstract class InputStream
	{
		public BinaryReader reader_;

		public virtual int read(byte[] b)
		{
			return read(b, 0, b.Length);
		}

		public virtual int read(byte[] b, int off, int len)
		{
			return reader_.Read(b, off, len);
		}

		public virtual void close()
		{
			reader_.Close();
		}
	}
}
