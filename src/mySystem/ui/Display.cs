namespace mySystem.ui
{
	/// <summary>
	/// i-appli style display: the current canvas and the hardware key ids.
	/// Key ids are bit numbers of Canvas_.getKeypadState(), in MyCanvas's KEYID order.
	/// </summary>
	public class Display
	{
		public const int KEY_0 = 0;
		public const int KEY_1 = 1;
		public const int KEY_2 = 2;
		public const int KEY_3 = 3;
		public const int KEY_4 = 4;
		public const int KEY_5 = 5;
		public const int KEY_6 = 6;
		public const int KEY_7 = 7;
		public const int KEY_8 = 8;
		public const int KEY_9 = 9;
		public const int KEY_ASTERISK = 10;
		public const int KEY_POUND = 11;
		public const int KEY_LEFT = 12;
		public const int KEY_UP = 13;
		public const int KEY_RIGHT = 14;
		public const int KEY_DOWN = 15;
		public const int KEY_SELECT = 16;
		public const int KEY_SOFT1 = 17;
		public const int KEY_SOFT2 = 18;
		public const int KEY_BACK = 19;
		public const int KEY_MENU = 20;

		private static Canvas_ current_ = null;

		private Display()
		{
		}

		/// <summary>Makes the canvas the one that is shown and gets the input.</summary>
		public static void setCurrent(Canvas_ canvas)
		{
			current_ = canvas;
		}

		internal static Canvas_ getCurrent()
		{
			return current_;
		}
	}
}
