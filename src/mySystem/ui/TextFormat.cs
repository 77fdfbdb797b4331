namespace mySystem.ui
{
	/// <summary>
	/// Per-language layout tweak for one drawn string, made from "size, x, y[, anchor]".
	/// An empty field keeps the current value; "+n" / "-n" move the position by n; a plain number
	/// replaces it. Example: "10, , +2" = size 10, same x, 2 lower.
	/// Graphics applies it only outside Japanese mode.
	/// </summary>
	public class TextFormat
	{
		private int font_ = -1;
		private float x_;
		private bool xRelative_ = true;
		private float y_;
		private bool yRelative_ = true;
		private int anchor_ = -1;

		private TextFormat()
		{
		}

		public static TextFormat create(string spec)
		{
			TextFormat tf = new TextFormat();
			string[] fields = spec.Split(',');
			for (int i = 0; i < fields.Length && i < 4; i++)
			{
				string f = fields[i].Trim();
				if (f.Length == 0)
				{
					continue;
				}
				bool relative = f[0] == '+' || f[0] == '-';
				int v = int.Parse(f);
				switch (i)
				{
					case 0:
						tf.font_ = v;
						break;
					case 1:
						tf.x_ = v;
						tf.xRelative_ = relative;
						break;
					case 2:
						tf.y_ = v;
						tf.yRelative_ = relative;
						break;
					case 3:
						tf.anchor_ = v;
						break;
				}
			}
			return tf;
		}

		/// <summary>Font size, or -1 to keep the current one.</summary>
		public int getFont()
		{
			return font_;
		}

		public float getX(float x)
		{
			return xRelative_ ? x + x_ : x_;
		}

		public float getY(float y)
		{
			return yRelative_ ? y + y_ : y_;
		}

		public int getAnchor(int anchor)
		{
			return anchor_ == -1 ? anchor : anchor_;
		}
	}
}
