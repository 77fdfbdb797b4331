/*
 * Integer rectangle as position and size; the empty constructor leaves all four zero.
 */
namespace mySystem.lib.geom
{
	public class Rect
	{
		public int x, y, w, h;

		public Rect()
		{
		}

		public Rect(int x, int y, int w, int h)
		{
			set(x, y, w, h);
		}

		public void set(int x, int y, int w, int h)
		{
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
		}
	}
}
