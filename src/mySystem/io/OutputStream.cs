using System.IO;

namespace mySystem.io
{
	/// <summary>
	/// Java-style output stream. The byte[] writes go through write(int), so a subclass that
	/// overrides only write(int) gets them all.
	/// </summary>
	public abstract class OutputStream
	{
		public BinaryWriter writer_;

		/// <summary>
		/// Writes the low 8 bits of b.
		/// </summary>
		public virtual void write(int b)
		{
			writer_.Write((byte)(b & 0xff));
		}

		public virtual void write(byte[] b)
		{
			write(b, 0, b.Length);
		}

		public virtual void write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++)
			{
				write(b[off + i]);
			}
		}

		public virtual void close()
		{
			writer_.Close();
		}
	}
}
