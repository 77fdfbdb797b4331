namespace mySystem.util
{
	public class BitUtil
	{
		private BitUtil()
		{
		}

		/// <summary>
		/// True when any bit of mask is set in value.
		/// </summary>
		public static bool check(int value, int mask)
		{
			return (value & mask) != 0;
		}
	}
}
