namespace mySystem.ui
{
	/// <summary>i-appli PhoneSystem: device attributes (only the vibrator here).</summary>
	public class PhoneSystem
	{
		public const int DEV_VIBRATOR = 4;
		public const int ATTR_VIBRATOR_OFF = 0;
		public const int ATTR_VIBRATOR_ON = 1;

		private static int vibrator_ = ATTR_VIBRATOR_OFF;

		private PhoneSystem()
		{
		}

		/// <summary>Sets a device attribute; the vibrator state is kept until changed.</summary>
		public static void setAttribute(int dev, int attr)
		{
			if (dev == DEV_VIBRATOR)
			{
				vibrator_ = attr;
			}
		}
	}
}
