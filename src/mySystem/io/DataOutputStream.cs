using mySystem.util;

namespace mySystem.io
{
	/// <summary>
	/// Writes big-endian numbers to the wrapped stream, as Java's DataOutputStream does.
	/// </summary>
	public class DataOutputStream : OutputStream
	{
		protected OutputStream out_;

		public DataOutputStream(OutputStream output)
		{
			out_ = output;
			writer_ = output.writer_;
		}

		public override void write(int b)
		{
			out_.write(b);
		}

		public override void write(byte[] b, int off, int len)
		{
			out_.write(b, off, len);
		}

		public void writeInt(int v)
		{
			StreamUtil.writeInt(out_, v);
		}

		public void writeLong(long v)
		{
			StreamUtil.writeLong(out_, v);
		}

		/// <summary>
		/// Closes the wrapped stream too.
		/// </summary>
		public override void close()
		{
			out_.close();
		}
	}
}
