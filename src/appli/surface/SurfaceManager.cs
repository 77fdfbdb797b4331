/*
 * Sets up and lays out the two screen surfaces, the game view and the game pad, and draws them
 * with their touch effects on top. setup runs once. It records whether the app started in wide
 * orientation, registers the manager with the canvas, loads both surfaces from one resource
 * archive and adds them to the surface list. setup must run before the other methods, because
 * view_ and gpad_ are only assigned there. adjustSurfaceLayout sizes and places both surfaces from
 * the app size, the canvas size, the scale ratio and the pad mode. It then drops touch effects on
 * any surface whose size changed.
 */
using System;

using mySystem.ui;
using mySystem.surface;
using mySystem.io;
using mySystem.util;

using appli.resource;

namespace appli.surface
{
	public class SurfaceManager : SurfaceManagerBase
	{
		protected static SurfaceManager instance_;
		
		public static GameView view_;
		public static GamePad gpad_;

		/// <summary>
		/// Holds the orientation found at setup: when not side, width greater than height; when
		/// side, width less than height.
		/// </summary>
		protected bool wide_;
		
		private SurfaceManager()
		{
		}
		
		public static void setup()
		{
			// Later calls return here, so the resources are not loaded again and the surfaces are
			// not added to the list twice.
			if(instance_ != null)return;
			instance_ = new SurfaceManager();
			
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			if(!app.isSide())
			{
				instance_.wide_ = (app.getWidth() > app.getHeight());
			}
			else
			{
				instance_.wide_ = (app.getWidth() < app.getHeight());
			}
			
			MyCanvas.getInstance().setSurfaceManager(instance_);

			JarInflater ji = null;
			try
			{
				// Both surfaces load from the same inflater, so GameView must finish reading
				// before GamePad starts.
				ji = new JarInflater(Storage.read(Storage.MEDIA_RESOURCE, false, "system.dat"));
				
				GameView.load(ji);
				GamePad.load(ji);
			}
			catch(Exception e)
			{
			}
			finally
			{
				// Closing happens in finally, so the inflater is released whether loading succeeds
				// or throws.
				if(ji != null)ji.close();
				ji = null;
			}

			instance_.surfaceList_.Add(view_ = GameView.getInstance());
			instance_.surfaceList_.Add(gpad_ = GamePad.getInstance());
		}
		
		public override void adjustSurfaceLayout()
		{
			AppData.getInstance();
			
			MyCanvas canvas = MyCanvas.getInstance();
			TouchEffectManager effectManager = TouchEffectManager.getInstance();
			
			bririlin.unity.form.FormBase currentForm = form.FormManager.getInstance().getForm(0);
			gpad_.getHeight();
			
			//縦向きにする(wide_が真の場合は逆)
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			int width = app.getWidth();
			int height = app.getHeight();
			int width2 = canvas.getWidth2();
			int height2 = canvas.getHeight2();
			// True when the current orientation differs from the one recorded in wide_. Using the
			// same test as setup, the heights are then replaced by the widths.
			if((!wide_ && ((!app.isSide() && width > height) || (app.isSide() && width < height)))
					|| (wide_ && ((!app.isSide() && width < height) || (app.isSide() && width > height)))){
				height = width;
				height2 = width2;
			}
			{	// 余白
				height -= 150;
				height2 -= 150;
			}
			
			int scaleRatio = app.getScaleRatio();
			{
				// Worked example: scaleRatio 100 gives gameRatio 240, and the pad ratio is
				// 240*100/320 = 75 (integer division).
				int gameRatio = (240 * scaleRatio) / 100;
				int defaultGameSize = 320;
				view_.setScaleRatio(scaleRatio);
				gpad_.setScaleRatio((gameRatio * 100) / defaultGameSize);
			}
			
			int viewWidth = view_.getWidth();
			int viewHeight = view_.getHeight();
			
			int gpadWidth = gpad_.getWidth();
			int gpadHeight = gpad_.getHeight();
			
			int viewScaleRatio = view_.getScaleRatio();
			int gpadScaleRatio = gpad_.getScaleRatio();
			// The view starts out square; at ratio 100 it is 240 by 240.
			view_.setSize((240 * viewScaleRatio) / 100, (240 * viewScaleRatio) / 100);
			gpad_.setSize(view_.getWidth(), height2);
			{
				int gpadModeFull = (GamePad.SIZE_FULL * gpadScaleRatio) / 100;
				int gpadModePlain = (GamePad.SIZE_PLAIN * gpadScaleRatio) / 100;
				_ = (GamePad.SIZE_PLAIN_MIN * gpadScaleRatio) / 100;

				// In PLAIN mode the pad height is capped by the space left below the view. FULL
				// mode ignores that space. Any other mode leaves the pad height at 0.
				int h = height - view_.getHeight();	//gamePadとゲーム画面の縦幅
				int mode = gpad_.getMode();
				int tempGpadHeight = 0;
				if(mode == GamePad.MODE_FULL){
					tempGpadHeight = gpadModeFull;
				}else if(mode == GamePad.MODE_PLAIN){
					tempGpadHeight = ((h < gpadModePlain) ? h : gpadModePlain);
				}
				gpad_.setHeight(tempGpadHeight);
				
				// Reads the canvas size again and subtracts 150 again. This undoes the orientation
				// swap above for everything that follows.
				width2 = canvas.getWidth2();
				height2 = canvas.getHeight2();
				height2 -= 150;
				// In overlap mode the view fills the whole area from the origin.
				if(mode == GamePad.MODE_OVERLAP){
					view_.setSize(width2, height2);
					view_.setLocation(0, 0);
				}else{
					// Otherwise the view gets the area height minus the pad height, capped outside
					// the game form. It is centred horizontally with its bottom on the pad's top.
					// Example: height2 600, pad 200, cap 310 gives view height 310 and y =
					// 600-(310+200) = 90.
					int mapchipMaxSize = (310 * viewScaleRatio) / 100;
					view_.setHeight(height2 - tempGpadHeight);
					if(currentForm.getId() != AppData.FORMID_GAME){
						if(view_.getHeight() > mapchipMaxSize)
							view_.setHeight(mapchipMaxSize);
					}
					view_.setLocation((width2 - view_.getWidth()) / 2, height2 - (view_.getHeight() + tempGpadHeight));
				}
			}
			gpad_.setSize(width2, height2);
			gpad_.setLocation((width2 - gpad_.getWidth()) / 2, 0);
			
			// Keeps the view's top edge at 0 or below it when the view and the pad together are
			// taller than the area.
			if(view_.getY() < 0){
				view_.setLocation(view_.getX(), 0);
			}
			
			// gpadWidth and gpadHeight were captured before the resizing. Effects on a resized
			// surface are removed, since they were placed using its old geometry.
			if((gpadWidth != gpad_.getWidth()) || (gpadHeight != gpad_.getHeight()))
			{
				effectManager.removeSurface(gpad_);
			}
			
			if((viewWidth != view_.getWidth()) || (viewHeight != view_.getHeight()))
			{
				effectManager.removeSurface(view_);
			}
		}
		
		public override void draw(Graphics g)
		{
			MyCanvas canvas = MyCanvas.getInstance();
			TouchEffectManager effectManager = TouchEffectManager.getInstance();
			
			g.setColor(0, 0, 0);
			// Draws a black bar 240 wide and 2 high that ends just above the view's game height
			// minus its side soft height.
			g.fillRect(0, view_.getGameHeight() - view_.getSideSoftHeight() - 1, 240, 2);
			
			// Order matters: bar first, then the surfaces, then the effects on top. Effects are
			// advanced and expired only after drawing, so a new effect is drawn before its first
			// frame step.
			base.draw(g);
			effectManager.draw(g);
			effectManager.frame();
		}
		
		public override void drawComponents(Graphics g)
		{
			form.FormManager formManager = form.FormManager.getInstance();
			// Components are drawn only while the pad's touch range is visible, one of the two
			// surfaces is touched and the form manager is not paused.
			if(gpad_.visibleTouchRange_ && (gpad_.isTouch() || view_.isTouch()) && !formManager.isPause()){
				base.drawComponents(g);
			}
		}
	}
}
