namespace bririlin.unity.math
{
	public class BririlinMath
	{
		private BririlinMath()
		{
		}

		/// <summary>
		/// True when (px, py) lies in the rectangle from (x, y) of size w by h, right and bottom
		/// edges excluded.
		/// </summary>
		public static bool checkHitPointRect(int px, int py, int x, int y, int w, int h)
		{
			return x <= px && px < x + w && y <= py && py < y + h;
		}
	}
}
