using System.Collections.Generic;
using System.Text;

namespace mySystem.ui
{
	/// <summary>
	/// Wrapped text in a box, with a small markup:
	/// "&lt;br&gt;" or "\n" breaks the line; "&lt;co=RRGGBB&gt;" or "&lt;co=r,g,b&gt;" … "&lt;/co&gt;" colours a part;
	/// "&lt;po=c&gt;" / "&lt;po=r&gt;" / "&lt;po=l&gt;" aligns the following lines (centre, right, left).
	/// The static draw lays out and draws at once; an instance is a typewriter that shows the text
	/// a few characters per frame (setSpeed) until flush() or the end.
	/// </summary>
	public class TextLayout
	{
		private const int ALIGN_NONE = -1;
		private const int ALIGN_LEFT = 0;
		private const int ALIGN_CENTER = 1;
		private const int ALIGN_RIGHT = 2;
		/// <summary>Speed unit: 1000 = one character per frame.</summary>
		private const int SPEED_UNIT = 1000;
		private const int MIN_FONT_SIZE = 8;

		/// <summary>A piece of one line in one colour.</summary>
		private class Run
		{
			public string text;
			public int color;
			public bool colored;
		}

		private class Line
		{
			public List<Run> runs = new List<Run>();
			public int align = ALIGN_NONE;
			public float width;
		}

		private bool debug_;
		private int width_;
		private int height_;
		private int fontSize_ = 12;
		private int color_ = Graphics.getColorOfRGB(0, 0, 0);
		private int lineSpace_;
		private int speed_ = SPEED_UNIT;
		private string text_ = string.Empty;
		private List<Line> lines_ = new List<Line>();
		private int total_;
		/// <summary>Characters shown so far, in 1/SPEED_UNIT.</summary>
		private long shown_;

		public TextLayout() : this(false)
		{
		}

		/// <summary>debug: the box outline is drawn too, to check that the text fits.</summary>
		public TextLayout(bool debug)
		{
			debug_ = debug;
		}

		public void setSize(int w, int h)
		{
			width_ = w;
			height_ = h;
			layout();
		}

		public void setFontSize(int size)
		{
			fontSize_ = size;
			layout();
		}

		public void setColor(int color)
		{
			color_ = color;
		}

		public void setLineSpace(int space)
		{
			lineSpace_ = space;
		}

		/// <summary>Characters per frame times 1000.</summary>
		public void setSpeed(int speed)
		{
			speed_ = speed;
		}

		/// <summary>New text; the typewriter starts again from the first character.</summary>
		public void setText(string text)
		{
			text_ = text == null ? string.Empty : text;
			shown_ = 0;
			layout();
		}

		/// <summary>Makes the font smaller until the text fits the box height.</summary>
		public void setTextCheckSize()
		{
			while (fontSize_ > MIN_FONT_SIZE && blockHeight(lines_.Count, fontSize_, lineSpace_) > height_)
			{
				fontSize_--;
				layout();
			}
		}

		/// <summary>Shows the whole text at once.</summary>
		public void flush()
		{
			shown_ = (long)total_ * SPEED_UNIT;
		}

		/// <summary>Advances the typewriter by one frame.</summary>
		public void frame()
		{
			if (!isEnd())
			{
				shown_ += speed_;
			}
		}

		public bool isEnd()
		{
			return shown_ >= (long)total_ * SPEED_UNIT;
		}

		public void draw(Graphics g, int x, int y)
		{
			draw(g, x, y, 0);
		}

		/// <summary>Draws the shown part, scrolled up by scrollY; lines outside the box are left
		/// out.</summary>
		public void draw(Graphics g, int x, int y, int scrollY)
		{
			int count = (int)(shown_ / SPEED_UNIT);
			drawLines(g, lines_, x, y - scrollY, width_, fontSize_, color_, lineSpace_, Graphics.ANCHOR_LEFT, count, y, y + height_);
			if (debug_)
			{
				g.setColor(Graphics.getColorOfRGB(255, 0, 0));
				g.drawRect(x, y, width_, height_);
			}
		}

		public static void draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			draw(null, g, text, x, y, w, h, color, lineSpace, anchor);
		}

		/// <summary>Lays the text out in the box (x, y, w, h) with the Graphics font and draws it;
		/// the anchor places the block (Graphics.ANCHOR_*). The format counts outside Japanese
		/// mode only, as in Graphics.drawString.</summary>
		public static void draw(TextFormat lf, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			int size = g.getFont().getSize();
			float fx = x;
			float fy = y;
			if (lf != null && !mySystem.util.Language.japanese())
			{
				if (lf.getFont() != -1)
				{
					size = lf.getFont();
				}
				fx = lf.getX(fx);
				fy = lf.getY(fy);
				anchor = lf.getAnchor(anchor);
			}
			int total;
			List<Line> lines = parse(text == null ? string.Empty : text, w, size, out total);
			int top = (int)fy;
			int bh = blockHeight(lines.Count, size, lineSpace);
			if ((anchor & Graphics.ANCHOR_MIDDLE) != 0)
			{
				top += (h - bh) / 2;
			}
			else if ((anchor & Graphics.ANCHOR_BOTTOM) != 0)
			{
				top += h - bh;
			}
			drawLines(g, lines, (int)fx, top, w, size, color, lineSpace, anchor, total, int.MinValue, int.MaxValue);
		}

		private void layout()
		{
			lines_ = parse(text_, width_, fontSize_, out total_);
		}

		private static int blockHeight(int lines, int size, int lineSpace)
		{
			return lines <= 0 ? 0 : lines * size + (lines - 1) * lineSpace;
		}

		private static void drawLines(Graphics g, List<Line> lines, int x, int y, int w, int size, int color, int lineSpace, int anchor, int count, int minY, int maxY)
		{
			Font oldFont = new Font(g.getFont());
			int oldColor = g.getColor();
			Font font = new Font();
			font.setSize(size);
			g.setFont(font);
			try
			{
				int left = count;
				for (int i = 0; i < lines.Count && left > 0; i++)
				{
					Line line = lines[i];
					int ly = y + i * (size + lineSpace);
					int align = line.align;
					if (align == ALIGN_NONE)
					{
						align = (anchor & Graphics.ANCHOR_CENTER) != 0 ? ALIGN_CENTER : ((anchor & Graphics.ANCHOR_RIGHT) != 0 ? ALIGN_RIGHT : ALIGN_LEFT);
					}
					float lx = x;
					if (align == ALIGN_CENTER)
					{
						lx += (w - line.width) / 2f;
					}
					else if (align == ALIGN_RIGHT)
					{
						lx += w - line.width;
					}
					bool visible = ly >= minY && ly + size <= maxY;
					foreach (Run run in line.runs)
					{
						if (left <= 0)
						{
							break;
						}
						string s = run.text.Length > left ? run.text.Substring(0, left) : run.text;
						left -= s.Length;
						if (visible)
						{
							g.setColor(run.colored ? run.color : color);
							g.drawString(s, lx, ly);
						}
						lx += font.stringWidthF(run.text);
					}
				}
			}
			finally
			{
				g.setFont(oldFont);
				g.setColor(oldColor);
			}
		}

		/// <summary>Splits the markup into wrapped lines; total = number of characters.</summary>
		private static List<Line> parse(string text, int width, int size, out int total)
		{
			Font font = new Font();
			font.setSize(size);
			List<Line> lines = new List<Line>();
			Line line = new Line();
			lines.Add(line);
			StringBuilder sb = new StringBuilder();
			bool colored = false;
			int color = 0;
			int align = ALIGN_NONE;
			total = 0;

			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (c == '<')
				{
					int end = text.IndexOf('>', i);
					if (end != -1)
					{
						string tag = text.Substring(i + 1, end - i - 1);
						bool known = true;
						if (tag == "br")
						{
							flushRun(line, sb, colored, color);
							line = newLine(lines, align);
						}
						else if (tag.StartsWith("co="))
						{
							flushRun(line, sb, colored, color);
							colored = true;
							color = parseColor(tag.Substring(3));
						}
						else if (tag == "/co")
						{
							flushRun(line, sb, colored, color);
							colored = false;
						}
						else if (tag.StartsWith("po="))
						{
							string p = tag.Substring(3);
							align = p == "c" ? ALIGN_CENTER : (p == "r" ? ALIGN_RIGHT : ALIGN_LEFT);
							if (line.runs.Count == 0 && sb.Length == 0)
							{
								line.align = align;
							}
						}
						else
						{
							known = false;
						}
						if (known)
						{
							i = end + 1;
							continue;
						}
					}
				}
				if (c == '\n')
				{
					flushRun(line, sb, colored, color);
					line = newLine(lines, align);
					i++;
					continue;
				}
				if (c == '\r' || c == '\u0008')
				{
					i++;
					continue;
				}

				float cw = font.stringWidthF(c.ToString());
				if (width > 0 && line.width + cw > width && (line.runs.Count > 0 || sb.Length > 0))
				{
					// Wrap; an ASCII word is moved whole to the next line when it can be.
					string carry = string.Empty;
					if (c != ' ' && c < 0x80 && sb.Length > 0)
					{
						string cur = sb.ToString();
						int sp = cur.LastIndexOf(' ');
						if (sp != -1)
						{
							carry = cur.Substring(sp + 1);
							sb.Length = sp + 1;
							line.width -= font.stringWidthF(carry);
						}
					}
					flushRun(line, sb, colored, color);
					line = newLine(lines, align);
					if (carry.Length > 0)
					{
						sb.Append(carry);
						line.width += font.stringWidthF(carry);
					}
					if (c == ' ')
					{
						i++;
						continue;
					}
				}
				sb.Append(c);
				line.width += cw;
				total++;
				i++;
			}
			flushRun(line, sb, colored, color);
			return lines;
		}

		private static Line newLine(List<Line> lines, int align)
		{
			Line line = new Line();
			line.align = align;
			lines.Add(line);
			return line;
		}

		private static void flushRun(Line line, StringBuilder sb, bool colored, int color)
		{
			if (sb.Length == 0)
			{
				return;
			}
			Run run = new Run();
			run.text = sb.ToString();
			run.colored = colored;
			run.color = color;
			line.runs.Add(run);
			sb.Length = 0;
		}

		/// <summary>"RRGGBB" (hex) or "r,g,b" (decimal).</summary>
		private static int parseColor(string s)
		{
			if (s.IndexOf(',') != -1)
			{
				string[] p = s.Split(',');
				return Graphics.getColorOfRGB(int.Parse(p[0].Trim()), int.Parse(p[1].Trim()), int.Parse(p[2].Trim()));
			}
			int rgb = System.Convert.ToInt32(s.Trim(), 16);
			return Graphics.getColorOfRGB((rgb >> 16) & 0xff, (rgb >> 8) & 0xff, rgb & 0xff);
		}
	}
}
