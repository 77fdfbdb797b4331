/*
 * Holds a segment as two integer points, both created at the origin.
 */
namespace mySystem.lib.geom
{
	public class Line
	{
		public Vector2D startPos = new Vector2D();
		public Vector2D endPos = new Vector2D();
	}
}
