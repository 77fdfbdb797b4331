using System.Collections.Generic;
using mySystem.ui;

namespace mySystem.surface
{
	/// <summary>
	/// A rectangle of the screen (location and size in pixels) drawn at its own scale (percent;
	/// surface units = pixels * 100 / scale). Touch components are registered while drawing and
	/// hit-tested on the next touch by the SurfaceManagerBase, which sends the events to
	/// onTouchEvent and keeps the touch state that checkTouch / checkFirstTouch report.
	/// </summary>
	public abstract class SurfaceBase
	{
		internal const long NO_KEY = long.MinValue;

		private int x_;
		private int y_;
		private int width_;
		private int height_;
		private int scaleRatio_ = 100;

		/// <summary>Registered during the current frame's drawing.</summary>
		internal List<TouchComponent> components_ = new List<TouchComponent>();
		/// <summary>Registered during the previous frame; the touches of this frame hit these.</summary>
		internal List<TouchComponent> hitComponents_ = new List<TouchComponent>();

		/// <summary>The finger went down on this surface and is still down.</summary>
		internal bool touching_;
		/// <summary>Key of the component the finger went down on, or NO_KEY.</summary>
		internal long firstKey_ = NO_KEY;
		/// <summary>The finger is still on the first component.</summary>
		internal bool firstOn_;
		/// <summary>Keys of the components under the finger.</summary>
		internal HashSet<long> touchingKeys_ = new HashSet<long>();
		/// <summary>clearTouchComponent was called: the rest of this touch is dropped.</summary>
		internal bool cancelled_;

		protected SurfaceBase()
		{
		}

		public int getX()
		{
			return x_;
		}

		public int getY()
		{
			return y_;
		}

		public int getWidth()
		{
			return width_;
		}

		public int getHeight()
		{
			return height_;
		}

		public void setLocation(int x, int y)
		{
			x_ = x;
			y_ = y;
		}

		public void setSize(int w, int h)
		{
			width_ = w;
			height_ = h;
		}

		public void setHeight(int h)
		{
			height_ = h;
		}

		public int getScaleRatio()
		{
			return scaleRatio_;
		}

		public void setScaleRatio(int ratio)
		{
			scaleRatio_ = ratio;
		}

		/// <summary>True for the surface the game screens (forms) are drawn on; its touches also go
		/// to the top form.</summary>
		public virtual bool isGameSurface()
		{
			return false;
		}

		/// <summary>Registers a touch area (surface units) for the next touch.</summary>
		public TouchComponent addTouchComponent(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			TouchComponent c = new TouchComponent(id, x, y, w, h, value, option);
			c.surface = this;
			c.order = components_.Count;
			components_.Add(c);
			return c;
		}

		/// <summary>Drops every touch area and the touch in progress (no more events for it).</summary>
		public void clearTouchComponent()
		{
			components_.Clear();
			hitComponents_.Clear();
			if (touching_)
			{
				cancelled_ = true;
			}
			firstKey_ = NO_KEY;
			firstOn_ = false;
			touchingKeys_.Clear();
		}

		/// <summary>The finger is on the component (id, value).</summary>
		public bool checkTouch(int id, int value)
		{
			return touchingKeys_.Contains(new TouchComponent(id, 0, 0, 0, 0, value, null).getKey());
		}

		/// <summary>The finger went down on a component with this id and is still on it.</summary>
		public bool checkFirstTouch(int id)
		{
			return firstOn_ && firstKey_ != NO_KEY && TouchComponent.getId(firstKey_) == id;
		}

		public bool checkFirstTouch(int id, int value)
		{
			return firstOn_ && firstKey_ == new TouchComponent(id, 0, 0, 0, 0, value, null).getKey();
		}

		/// <summary>A finger that went down on this surface is still down.</summary>
		public bool isTouch()
		{
			return touching_;
		}

		protected virtual void onTouchEvent(TouchEvent e)
		{
		}

		public virtual void draw(Graphics g)
		{
		}

		/// <summary>Lets the manager call the protected handler.</summary>
		internal void sendTouchEvent(TouchEvent e)
		{
			onTouchEvent(e);
		}

		/// <summary>Starts a frame: last frame's areas become the hit areas.</summary>
		internal void flipComponents()
		{
			hitComponents_ = components_;
			components_ = new List<TouchComponent>();
		}

		/// <summary>Converts a screen pixel to surface units.</summary>
		internal int toUnitX(float px)
		{
			return (int)((px - x_) * 100 / scaleRatio_);
		}

		internal int toUnitY(float py)
		{
			return (int)((py - y_) * 100 / scaleRatio_);
		}

		internal bool containsPixel(float px, float py)
		{
			return x_ <= px && px < x_ + width_ && y_ <= py && py < y_ + height_;
		}
	}
}
