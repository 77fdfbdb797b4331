using System;
using System.Collections.Generic;
using mySystem.ui;
using UnityEngine;

namespace mySystem.surface
{
	/// <summary>
	/// Owns the surfaces (the later in surfaceList_, the more on top). Each frame the canvas calls
	/// beginFrame (last frame's touch areas become the hit areas, then the layout is adjusted) and
	/// processInput (Unity touches, or the left mouse button, become TouchEvents). Events go to the
	/// surface's onTouchEvent (which turns them into key clicks or form touch values); on a game
	/// surface they also go to the top form's onTouchEvent.
	/// </summary>
	public abstract class SurfaceManagerBase
	{
		protected List<SurfaceBase> surfaceList_ = new List<SurfaceBase>();

		private bool down_;
		private float lastX_;
		private float lastY_;
		private bool pinching_;
		private float pinchStart_;
		private float pinchLast_;
		/// <summary>The component the finger went down on.</summary>
		private TouchComponent first_;
		/// <summary>The components under the finger that get its events.</summary>
		private List<TouchComponent> over_ = new List<TouchComponent>();

		protected SurfaceManagerBase()
		{
		}

		/// <summary>Sets the surfaces' location, size and scale for the screen.</summary>
		public virtual void adjustSurfaceLayout()
		{
		}

		/// <summary>Draws the surfaces, bottom first.</summary>
		public virtual void draw(Graphics g)
		{
			foreach (SurfaceBase s in surfaceList_.ToArray())
			{
				s.draw(g);
			}
		}

		/// <summary>Debug view: outlines every touch area of this frame.</summary>
		public virtual void drawComponents(Graphics g)
		{
			int oldColor = g.getColor();
			foreach (SurfaceBase s in surfaceList_)
			{
				g.setRenderRect(s.getX(), s.getY(), s.getWidth(), s.getHeight());
				g.scale(s.getScaleRatio());
				foreach (TouchComponent c in s.components_)
				{
					g.setColor(c.hasFlag(TouchOption.FLAG_THROUGH) ? Graphics.getColorOfRGB(0, 0, 255) : Graphics.getColorOfRGB(255, 0, 0));
					g.drawRect(c.x, c.y, c.w, c.h);
				}
			}
			g.scale(bririlin.unity.ui.IApplication.getCurrentApp().getScaleRatio());
			g.clearRenderRect();
			g.setColor(oldColor);
		}

		/// <summary>A hardware or soft key went down (mask or id, as MyCanvas sends it).</summary>
		public virtual void onKeyDown(int key)
		{
		}

		public virtual void onKeyUp(int key)
		{
		}

		/// <summary>Start of a frame, before the input: the areas drawn last frame become the hit
		/// areas; the layout follows the screen and the current form when layout is true.</summary>
		internal void beginFrame(bool layout)
		{
			foreach (SurfaceBase s in surfaceList_)
			{
				s.flipComponents();
			}
			if (layout)
			{
				adjustSurfaceLayout();
			}
		}

		/// <summary>Turns this frame's Unity touches (or mouse) into touch events.</summary>
		internal void processInput()
		{
			int count = Input.touchCount;
			bool down;
			float px, py;
			if (count >= 2)
			{
				Touch t0 = Input.GetTouch(0);
				Touch t1 = Input.GetTouch(1);
				float mx = (t0.position.x + t1.position.x) / 2;
				float my = Screen.height - (t0.position.y + t1.position.y) / 2;
				float dist = (t0.position - t1.position).magnitude;
				if (!pinching_)
				{
					pinching_ = true;
					if (down_)
					{
						cancel();
					}
					down_ = false;
					pinchStart_ = dist > 0 ? dist : 1;
					pinchLast_ = dist;
				}
				else if (dist != pinchLast_)
				{
					List<TouchComponent> hits = targets(mx, my);
					if (hits.Count > 0)
					{
						TouchEvent e = makeEvent(TouchEvent.TYPE_PINCH, hits[0], mx, my);
						e.pinch = (int)((dist - pinchLast_) * 100 / pinchStart_);
						deliver(e);
					}
					pinchLast_ = dist;
				}
				return;
			}
			if (count == 1)
			{
				Touch t = Input.GetTouch(0);
				px = t.position.x;
				py = Screen.height - t.position.y;
				down = true;
			}
			else
			{
				Vector3 m = Input.mousePosition;
				px = m.x;
				py = Screen.height - m.y;
				down = Input.GetMouseButton(0);
			}
			if (pinching_)
			{
				// The finger left after a pinch starts no new touch.
				if (!down)
				{
					pinching_ = false;
				}
				return;
			}

			if (down && !down_)
			{
				begin(px, py);
			}
			else if (down && down_)
			{
				move(px, py);
			}
			else if (!down && down_)
			{
				end();
			}
			down_ = down;
			lastX_ = px;
			lastY_ = py;
		}

		private void begin(float px, float py)
		{
			List<TouchComponent> hits = targets(px, py);
			over_ = hits;
			first_ = hits.Count > 0 ? hits[0] : null;
			if (first_ == null)
			{
				return;
			}
			SurfaceBase fs = first_.surface;
			fs.touching_ = true;
			fs.cancelled_ = false;
			fs.firstKey_ = first_.getKey();
			fs.firstOn_ = true;
			foreach (TouchComponent c in hits)
			{
				c.surface.touchingKeys_.Add(c.getKey());
			}
			foreach (TouchComponent c in hits)
			{
				if (!c.surface.cancelled_)
				{
					deliver(makeEvent(TouchEvent.TYPE_BEGIN, c, px, py));
				}
			}
		}

		private void move(float px, float py)
		{
			if (first_ == null || first_.surface.cancelled_)
			{
				return;
			}
			SurfaceBase fs = first_.surface;
			long firstKey = first_.getKey();
			List<TouchComponent> hits = targets(px, py);

			foreach (TouchComponent c in over_)
			{
				if (find(hits, c) == null && !c.surface.cancelled_)
				{
					c.surface.touchingKeys_.Remove(c.getKey());
					if (c.surface == fs && c.getKey() == firstKey)
					{
						fs.firstOn_ = false;
						deliver(makeEvent(TouchEvent.TYPE_MOVE_OUT, c, px, py));
					}
					else
					{
						deliver(makeEvent(TouchEvent.TYPE_SLIDE_MOVE_OUT, c, px, py));
					}
				}
			}
			foreach (TouchComponent c in hits)
			{
				if (find(over_, c) == null && !c.surface.cancelled_)
				{
					c.surface.touchingKeys_.Add(c.getKey());
					if (c.surface == fs && c.getKey() == firstKey)
					{
						fs.firstOn_ = true;
					}
					else
					{
						deliver(makeEvent(TouchEvent.TYPE_SLIDE_MOVE_IN, c, px, py));
					}
				}
			}
			over_ = hits;

			// The newest instance of the first component (its paint position may have moved).
			TouchComponent cur = find(fs.hitComponents_, first_);
			if (cur != null)
			{
				first_ = cur;
			}
			if (fs.cancelled_)
			{
				return;
			}
			if (px != lastX_ || py != lastY_)
			{
				TouchEvent e = makeEvent(TouchEvent.TYPE_DRAG, first_, px, py);
				int sx = first_.option != null ? first_.option.dragScaleX_ : 1;
				int sy = first_.option != null ? first_.option.dragScaleY_ : 1;
				e.dx = (px - lastX_) * 100 / fs.getScaleRatio() * sx;
				e.dy = (py - lastY_) * 100 / fs.getScaleRatio() * sy;
				deliver(e);
			}
			if (fs.firstOn_ && !fs.cancelled_)
			{
				deliver(makeEvent(TouchEvent.TYPE_FIRSTTOUCH, first_, px, py));
			}
		}

		private void end()
		{
			float px = lastX_;
			float py = lastY_;
			if (first_ != null)
			{
				SurfaceBase fs = first_.surface;
				foreach (TouchComponent c in over_)
				{
					if (!c.surface.cancelled_)
					{
						deliver(makeEvent(TouchEvent.TYPE_FINISH, c, px, py));
					}
				}
				if (!fs.cancelled_)
				{
					deliver(makeEvent(fs.firstOn_ ? TouchEvent.TYPE_FIRSTTOUCH_FINISH : TouchEvent.TYPE_FIRSTTOUCH_CANCEL, first_, px, py));
				}
			}
			reset();
		}

		/// <summary>Takes the touch away (a second finger came): CANCEL to what it was on.</summary>
		private void cancel()
		{
			foreach (TouchComponent c in over_)
			{
				if (!c.surface.cancelled_)
				{
					deliver(makeEvent(TouchEvent.TYPE_CANCEL, c, lastX_, lastY_));
				}
			}
			reset();
		}

		private void reset()
		{
			foreach (SurfaceBase s in surfaceList_)
			{
				s.touching_ = false;
				s.cancelled_ = false;
				s.firstKey_ = SurfaceBase.NO_KEY;
				s.firstOn_ = false;
				s.touchingKeys_.Clear();
			}
			first_ = null;
			over_ = new List<TouchComponent>();
		}

		private static TouchComponent find(List<TouchComponent> list, TouchComponent c)
		{
			long key = c.getKey();
			foreach (TouchComponent o in list)
			{
				if (o.surface == c.surface && o.getKey() == key)
				{
					return o;
				}
			}
			return null;
		}

		/// <summary>The components that get a touch at this pixel: the topmost one, and the ones
		/// under it as long as the ones above let the touch through.</summary>
		private List<TouchComponent> targets(float px, float py)
		{
			List<TouchComponent> hits = new List<TouchComponent>();
			List<int> surfaceIndex = new List<int>();
			for (int i = 0; i < surfaceList_.Count; i++)
			{
				SurfaceBase s = surfaceList_[i];
				bool inside = s.containsPixel(px, py);
				int ux = s.toUnitX(px);
				int uy = s.toUnitY(py);
				foreach (TouchComponent c in s.hitComponents_)
				{
					if ((inside || c.hasFlag(TouchOption.FLAG_CANCEL_SCREEN_LIMIT)) && c.contains(ux, uy))
					{
						hits.Add(c);
						surfaceIndex.Add(i);
					}
				}
			}
			List<TouchComponent> sorted = new List<TouchComponent>(hits);
			sorted.Sort(delegate (TouchComponent a, TouchComponent b)
			{
				int d = b.priority() - a.priority();
				if (d != 0)
				{
					return d;
				}
				d = surfaceIndex[hits.IndexOf(b)] - surfaceIndex[hits.IndexOf(a)];
				if (d != 0)
				{
					return d;
				}
				return b.order - a.order;
			});
			List<TouchComponent> result = new List<TouchComponent>();
			foreach (TouchComponent c in sorted)
			{
				result.Add(c);
				if (!c.hasFlag(TouchOption.FLAG_THROUGH))
				{
					break;
				}
			}
			return result;
		}

		private static TouchEvent makeEvent(int type, TouchComponent c, float px, float py)
		{
			TouchEvent e = new TouchEvent();
			e.type = type;
			e.component = c;
			e.x = c.surface.toUnitX(px);
			e.y = c.surface.toUnitY(py);
			return e;
		}

		/// <summary>To the surface; on a game surface also to the top form's onTouchEvent.</summary>
		private static void deliver(TouchEvent e)
		{
			SurfaceBase s = e.component.surface;
			s.sendTouchEvent(e);
			if (!s.isGameSurface() || s.cancelled_)
			{
				return;
			}
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			bririlin.unity.form.FormManager fm = app != null ? app.getFormManager() : null;
			bririlin.unity.form.FormBase top = fm != null ? fm.getTopForm() : null;
			if (top == null)
			{
				return;
			}
			top.onTouchEvent(e);
			// A tap sets the area's touch value (type | index) and its extend values on the form;
			// a slider or scroll bar sets its position there while touched.
			TouchComponent c = e.component;
			int[] scroll = c.option != null ? c.option.scroll_ : null;
			int pos = c.option == null ? -1 : (scroll == null ? c.option : TouchOption.drag(c.x, c.y, c.w, c.h, scroll[0] - scroll[1] + 1, 0)).sliderValue(e.x, e.y);
			if (e.type == TouchEvent.TYPE_FIRSTTOUCH_FINISH || pos >= 0 && (e.type == TouchEvent.TYPE_BEGIN || e.type == TouchEvent.TYPE_DRAG))
			{
				top.setTouchValue(c.value, pos >= 0 ? pos : c.value & 0xffff);
				foreach (int v in c.option != null ? c.option.extendValues_ : new int[0])
				{
					top.setTouchValue(v, v & 0xffff);
				}
			}
		}
	}
}
