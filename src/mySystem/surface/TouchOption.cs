namespace mySystem.surface
{
	/// <summary>
	/// Options of a touch component, built fluently: TouchOption.create(FLAG_THROUGH).margin(…).
	/// create(int[] {max, largeChange, rowType}) makes a vertical scroll bar; drag(…) a drag area
	/// or, with a box and steps, a slider.
	/// </summary>
	public class TouchOption
	{
		/// <summary>The touch also goes to the components under this one.</summary>
		public const int FLAG_THROUGH = 0x01;
		/// <summary>The hit area is the rectangle as given.</summary>
		public const int FLAG_TOUCH_F_RECT = 0x02;
		public const int FLAG_MIN_PRIORITY = 0x04;
		public const int FLAG_MAX_PRIORITY = 0x08;
		public const int FLAG_TOP_PRIORITY = 0x10;
		/// <summary>The component shows the focus marker (drawn by the surface).</summary>
		public const int FLAG_MARKER = 0x20;
		/// <summary>The hit area may reach outside the surface.</summary>
		public const int FLAG_CANCEL_SCREEN_LIMIT = 0x40;
		/// <summary>A scroll bar gets SCROLL_BAR_MARGIN more on the left and right.</summary>
		public const int FLAG_SCROLL_BAR_ADD_MARGIN = 0x80;

		internal const int SCROLL_BAR_MARGIN = 10;

		internal int flags_;
		internal int marginLeft_;
		internal int marginRight_;
		internal int marginTop_;
		internal int marginBottom_;
		internal int[] extendValues_ = new int[0];
		/// <summary>Scroll bar: {max, largeChange, rowType}; null otherwise.</summary>
		internal int[] scroll_;
		internal bool drag_;
		internal int dragX_, dragY_, dragW_, dragH_, dragSteps_, dragBase_;
		/// <summary>Factors applied to the move of TYPE_DRAG events.</summary>
		internal int dragScaleX_ = 1, dragScaleY_ = 1;

		private TouchOption()
		{
		}

		public static TouchOption create()
		{
			return new TouchOption();
		}

		public static TouchOption create(int flags)
		{
			TouchOption o = new TouchOption();
			o.flags_ = flags;
			return o;
		}

		/// <summary>Vertical scroll bar over {max rows, rows shown, row touch type}.</summary>
		public static TouchOption create(int[] scroll)
		{
			TouchOption o = new TouchOption();
			o.scroll_ = scroll;
			return o;
		}

		/// <summary>Drag area: the component gets TYPE_DRAG events with the move scaled by
		/// (dx, dy) (1 = as is).</summary>
		public static TouchOption drag(int dx, int dy)
		{
			TouchOption o = new TouchOption();
			o.drag_ = true;
			o.dragScaleX_ = dx;
			o.dragScaleY_ = dy;
			return o;
		}

		/// <summary>Slider: the box (x, y, w, h) in surface units is split into steps positions along
		/// its longer side; the touch sets value base + position.</summary>
		public static TouchOption drag(int x, int y, int w, int h, int steps, int baseValue)
		{
			TouchOption o = new TouchOption();
			o.drag_ = true;
			o.dragX_ = x;
			o.dragY_ = y;
			o.dragW_ = w;
			o.dragH_ = h;
			o.dragSteps_ = steps;
			o.dragBase_ = baseValue;
			return o;
		}

		public TouchOption margin(int left, int right, int top, int bottom)
		{
			marginLeft_ = left;
			marginRight_ = right;
			marginTop_ = top;
			marginBottom_ = bottom;
			return this;
		}

		public TouchOption flag(int flags)
		{
			flags_ |= flags;
			return this;
		}

		/// <summary>One more value that a tap on the component also sets.</summary>
		public TouchOption extendValues(int value)
		{
			int[] v = new int[extendValues_.Length + 1];
			System.Array.Copy(extendValues_, v, extendValues_.Length);
			v[extendValues_.Length] = value;
			extendValues_ = v;
			return this;
		}

		/// <summary>Slider position for a point, or -1 if this is not a slider.</summary>
		internal int sliderValue(int px, int py)
		{
			if (!drag_ || dragSteps_ <= 0)
			{
				return -1;
			}
			int pos;
			if (dragW_ >= dragH_)
			{
				pos = dragW_ <= 0 ? 0 : (px - dragX_) * dragSteps_ / dragW_;
			}
			else
			{
				pos = (py - dragY_) * dragSteps_ / dragH_;
			}
			if (pos < 0)
			{
				pos = 0;
			}
			if (pos > dragSteps_ - 1)
			{
				pos = dragSteps_ - 1;
			}
			return dragBase_ + pos;
		}
	}
}
