namespace mySystem.lib.graphics
{
	/// <summary>
	/// One piece of an image: the region (u, v, w, h) of image imageID, drawn at offset (x, y).
	/// </summary>
	public class MySprite
	{
		public int imageID;
		public int x, y;
		public int u, v;
		public int w, h;

		public MySprite(int imageID, int x, int y, int u, int v, int w, int h)
		{
			this.imageID = imageID;
			this.x = x;
			this.y = y;
			this.u = u;
			this.v = v;
			this.w = w;
			this.h = h;
		}
	}
}
