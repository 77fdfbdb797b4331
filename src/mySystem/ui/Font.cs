using mySystem.util;

namespace mySystem.ui
{
	/// <summary>
	/// i-appli style font. Sizes are in game units (240 = screen width); Graphics scales them when
	/// it draws. Metrics are plain: a full-width (CJK) character is as wide as the size, an ASCII
	/// character half of it.
	/// </summary>
	public class Font
	{
		public const int FACE_SYSTEM = 0x71000000;
		public const int STYLE_PLAIN = 0x70100000;
		public const int SIZE_SMALL = 0x70000100;
		public const int SIZE_MEDIUM = 0x70000200;
		public const int SIZE_LARGE = 0x70000300;
		public const int SIZE_TINY = 0x70000400;

		private const int SIZE_MASK = 0x00000f00;
		/// <summary>Smallest size on screen, in pixels, that adjustFontSize keeps.</summary>
		private const int MIN_PIXEL_SIZE = 8;
		private const int DEFAULT_SIZE = 12;

		private int size_;

		public Font()
		{
			size_ = DEFAULT_SIZE;
		}

		public Font(Font f)
		{
			size_ = f.size_;
		}

		private Font(int size)
		{
			size_ = size;
		}

		public static Font getDefaultFont()
		{
			return new Font();
		}

		/// <summary>Font for FACE_* | STYLE_* | SIZE_* flags; only the size part matters.</summary>
		public static Font getFont(int type)
		{
			int size = type & SIZE_MASK;
			if (size == (SIZE_TINY & SIZE_MASK))
			{
				return new Font(12);
			}
			if (size == (SIZE_SMALL & SIZE_MASK))
			{
				return new Font(16);
			}
			if (size == (SIZE_MEDIUM & SIZE_MASK))
			{
				return new Font(20);
			}
			if (size == (SIZE_LARGE & SIZE_MASK))
			{
				return new Font(24);
			}
			return new Font();
		}

		public int getSize()
		{
			return size_;
		}

		public void setSize(int size)
		{
			size_ = size;
		}

		public void copy(Font f)
		{
			size_ = f.size_;
		}

		/// <summary>Line height: the size itself.</summary>
		public int getHeight()
		{
			return size_;
		}

		public int getDescent()
		{
			return size_ / 6;
		}

		/// <summary>Enlarges the font if it would be smaller than MIN_PIXEL_SIZE pixels at the given
		/// percent scale.</summary>
		public void adjustFontSize(int scalePercent)
		{
			if (scalePercent > 0 && size_ * scalePercent / 100 < MIN_PIXEL_SIZE)
			{
				size_ = (MIN_PIXEL_SIZE * 100 + scalePercent - 1) / scalePercent;
			}
		}

		public int stringWidth(string str)
		{
			return (int)widthOf(str, size_);
		}

		/// <summary>Width with a text format applied (its size counts only outside Japanese mode,
		/// as in Graphics.drawString).</summary>
		public int stringWidth(TextFormat lf, string str)
		{
			int size = size_;
			if (lf != null && !Language.japanese() && lf.getFont() != -1)
			{
				size = lf.getFont();
			}
			return (int)widthOf(str, size);
		}

		public float stringWidthF(string str)
		{
			return widthOf(str, size_);
		}

		private static float widthOf(string str, int size)
		{
			if (str == null)
			{
				return 0;
			}
			float w = 0;
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c == '\n' || c == '\r' || c == '\u0008')
				{
					continue;
				}
				w += (c < 0x80 || (0xff61 <= c && c <= 0xff9f)) ? size / 2f : size;
			}
			return w;
		}
	}
}
