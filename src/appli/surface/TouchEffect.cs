/*
 * Holds one reusable touch effect tied to a surface. init resets every field, so a pooled object
 * carries nothing over from its last use. frame moves the effect by velocity and acceleration
 * using elapsed wall-clock time. It reports expiry once the effect is 400 ms old, counted in 50 ms
 * steps. draw produces output only for the button id: an additive-blended image that grows and
 * fades.
 */
using mySystem.surface;
using mySystem.ui;
using mySystem.util;

using appli.resource;

namespace appli.surface
{
	//サーフェイス上でタッチ演出を行う為のクラス
	//種類(id)によってどう演出するかなどを決定する。
	public class TouchEffect
	{
		public static readonly int ID_BUTTON = 0;
		
		public static readonly int ID_BUILDTAB = 1;
		public static readonly int ID_HUMAN = 2;
		public static readonly int ID_MAPCHIP = 3;
		
		//情報
		public SurfaceBase surface_;
		public float x_;
		public float y_;
		public float vx_;
		public float vy_;
		public float ax_;
		public float ay_;
		public long time_;
		/// <summary>
		/// Set from the component's key, or 0 when there is no component. The manager uses it to
		/// remove effects by component.
		/// </summary>
		public long key_;
		public int id_;
		
		protected long lastFrameTime_;
		
		//追加情報
		public object arg_;
		
		public void init(SurfaceBase surface, int id, float x, float y, TouchComponent component)
		{
			init(surface, id, x, y, component, null);
		}
		
		public void init(SurfaceBase surface, int id, float x, float y, TouchComponent component, object arg)
		{
			surface_ = surface;
			id_ = id;
			x_ = x;
			y_ = y;
			// Both clocks start together. time_ measures the effect's age and lastFrameTime_ the
			// time since the last frame step.
			time_ = lastFrameTime_ = java.lang.System.currentTimeMillis();
			arg_ = arg;
			key_ = 0;
			if(component != null)
				key_ = component.getKey();
			vx_ = vy_ = ax_ = ay_ = 0;
		}
		
		//これがtrueの場合、削除する
		public bool frame()
		{
			int ms = 8;
			// Age in 50 ms steps. For example, 399 ms gives 7 and the effect continues, while 400
			// ms gives 8 and it ends.
			int time = ((int)(java.lang.System.currentTimeMillis() - time_)) / 50;
			if(time >= ms)
				return true;
			
			//座標更新
			double oldVx = vx_;
			double oldVy = vy_;
			// Elapsed seconds since the last step. Velocity and acceleration are therefore per
			// second.
			double frameCount = (java.lang.System.currentTimeMillis() - lastFrameTime_) / 1000.0;
			x_ += (float)(vx_ * frameCount);
			y_ += (float)(vy_ * frameCount);
			vx_ += (float)(ax_ * frameCount);
			vy_ += (float)(ay_ * frameCount);
			//速度が符号反転したらやめる
			if((oldVx >= 0 && vx_ < 0) || (vx_ >= 0 && oldVx < 0))vx_ = 0;
			if((oldVy >= 0 && vy_ < 0) || (vy_ >= 0 && oldVy < 0))vy_ = 0;
			lastFrameTime_ = java.lang.System.currentTimeMillis();
			
			return false;
		}
		
		public void draw(Graphics g)
		{
			float ratio = surface_.getScaleRatio() / 100.0f;
			int time = ((int)(java.lang.System.currentTimeMillis() - time_)) / 50;
			
			if(id_ == ID_BUTTON)
			{
				// For buttons, arg_ must be an object[] holding an Image and a float[]. data[0..1]
				// are the base size and data[2..5] the source region, rounded to the nearest int.
				// The optional data[6] is a size multiplier.
				object[] keys = (object[])arg_;
				Image imageDb = (Image)keys[0];
				float[] data = (float[])keys[1];
				// Alpha drops 18 per step: 160 at the start and 34 at step 7, the last step before
				// frame expires the effect.
				int alpha = 160 - 18 * time;
				if(alpha <= 0)return;
				
				// Grows 2.5 per step per side, and x and y shift back by half so it grows around
				// its anchor. At step 4 and ratio 1: grows by 10, shifts by -5.
				float incWidth = 2.5f * time * ratio; 
				float incHeight = incWidth;
				float x = surface_.getX() + (x_ * ratio) - (incWidth / 2);
				float y = surface_.getY() + (y_ * ratio) - (incHeight / 2);
				float w = data[0] * ratio;
				float h = data[1] * ratio;
				//複数指定情報がある場合
				if(data.Length > 6)
				{
					float sizeRatio = data[6];
					incWidth *= sizeRatio;
					incHeight *= sizeRatio;
					// The multiplier also scales the position, including the surface offset.
					x *= sizeRatio;
					y *= sizeRatio;
					w *= sizeRatio;
					h *= sizeRatio;
				}
				
				// Draws additively, then restores replace mode with 255 and 0 so later drawing is
				// unaffected.
				g.setRenderMode(Graphics.OP_ADD, alpha, 255 - alpha);
				g.drawScaledImage(imageDb, x, y, w + incWidth, h + incHeight, (int)(data[2] + 0.5f), (int)(data[3] + 0.5f), (int)(data[4] + 0.5f), (int)(data[5] + 0.5f));
				g.setRenderMode(Graphics.OP_REPL, 255, 0);
			}
			else if(id_ == ID_BUILDTAB){
				
			}
			else if(id_ == ID_HUMAN){
				AppData.getInstance();
			}
			else if(id_ == ID_MAPCHIP){
				
			}
		}
	}
}
