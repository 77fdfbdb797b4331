using mySystem.util;

namespace mySystem.io
{
	/// <summary>
	/// Reads big-endian numbers from the wrapped stream, as Java's DataInputStream does.
	/// </summary>
	public class DataInputStream : InputStream
	{
		protected InputStream in_;

		public DataInputStream(InputStream input)
		{
			in_ = input;
			reader_ = input.reader_;
		}

		public override int read(byte[] b, int off, int len)
		{
			return in_.read(b, off, len);
		}

		/// <summary>
		/// Throws when fewer than 4 bytes are left.
		/// </summary>
		public int readInt()
		{
			return StreamUtil.readInt(in_);
		}

		public long readLong()
		{
			return StreamUtil.readLong(in_);
		}

		/// <summary>
		/// Closes the wrapped stream too.
		/// </summary>
		public override void close()
		{
			in_.close();
		}
	}
}
