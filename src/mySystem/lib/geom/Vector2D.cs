/*
 * Mutable integer point; the copy constructor takes x and y, leaving the points independent.
 */
namespace mySystem.lib.geom
{
	public class Vector2D
	{
		public int x, y;

		public Vector2D()
		{
		}

		public Vector2D(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public Vector2D(Vector2D v)
		{
			x = v.x;
			y = v.y;
		}

		public void setPos(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
