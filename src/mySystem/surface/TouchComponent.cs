namespace mySystem.surface
{
	/// <summary>
	/// A touch area registered on a surface while drawing (surface units, unscaled). The id says
	/// what it is, the value carries data (for forms: type in the high 16 bits, index in the low).
	/// </summary>
	public class TouchComponent
	{
		public int id;
		public int value;
		/// <summary>Where the owner drew the button; int.MaxValue until setPaint.</summary>
		public int paintX = int.MaxValue;
		public int paintY = int.MaxValue;

		internal int x;
		internal int y;
		internal int w;
		internal int h;
		internal TouchOption option;
		internal SurfaceBase surface;
		/// <summary>Registration order on its surface (later = drawn on top).</summary>
		internal int order;

		public TouchComponent(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			this.id = id;
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			this.value = value;
			this.option = option;
		}

		public void setPaint(int x, int y)
		{
			paintX = x;
			paintY = y;
		}

		/// <summary>Identifies the component across frames: id in the high 32 bits, value in the
		/// low.</summary>
		public long getKey()
		{
			return ((long)id << 32) | (uint)value;
		}

		public static int getId(long key)
		{
			return (int)(key >> 32);
		}

		/// <summary>Hit test in surface units, margins included.</summary>
		internal bool contains(int px, int py)
		{
			int l = 0, r = 0, t = 0, b = 0;
			if (option != null)
			{
				l = option.marginLeft_;
				r = option.marginRight_;
				t = option.marginTop_;
				b = option.marginBottom_;
				if ((option.flags_ & TouchOption.FLAG_SCROLL_BAR_ADD_MARGIN) != 0)
				{
					l += TouchOption.SCROLL_BAR_MARGIN;
					r += TouchOption.SCROLL_BAR_MARGIN;
				}
			}
			return x - l <= px && px < x + w + r && y - t <= py && py < y + h + b;
		}

		internal int priority()
		{
			if (option == null)
			{
				return 1;
			}
			if ((option.flags_ & TouchOption.FLAG_TOP_PRIORITY) != 0)
			{
				return 3;
			}
			if ((option.flags_ & TouchOption.FLAG_MAX_PRIORITY) != 0)
			{
				return 2;
			}
			if ((option.flags_ & TouchOption.FLAG_MIN_PRIORITY) != 0)
			{
				return 0;
			}
			return 1;
		}

		internal bool hasFlag(int flag)
		{
			return option != null && (option.flags_ & flag) != 0;
		}
	}
}
