using appli.resource;
using mySystem.common;
using mySystem.surface;
using mySystem.ui;

namespace form
{
	/// <summary>
	/// The main game screen. It only drives FieldMapManager, which holds the map, the menus and the
	/// event windows: process() each frame, drawMap() each draw, and the touches routed to them.
	/// </summary>
	public class GameForm : MyFormBase
	{
		// touch id of the map's drag area
		private const int TOUCH_ID_MAP_DRAG = 17;
		// passes of FieldMapManager.process per frame at the fast game speed
		private const int FAST_PASSES = 2;

		// true while a touch value is handed to its owner; a value the owner hands back is then
		// answered here
		private bool routing_;

		public GameForm() : base(AppData.FORMID_GAME)
		{
		}

		public override bool init()
		{
			base.init();
			apdat_.frmGame_ = this;
			return true;
		}

		public override bool update()
		{
			base.update();
			FieldMapManager fmm = apdat_.fieldMapMana;

			// passes after the first (frameCount > 0) only run the simulation
			int passes = apdat_.systemSettingInfo_[AppData.SYSTEM_GAME_SPEED] == 1 ? FAST_PASSES : 1;
			for (int i = 0; i < passes; i++)
			{
				fmm.process(i);
			}

			// a new week asks for the interrupted (auto) save
			if (fmm.autoSave_)
			{
				fmm.autoSave_ = false;
				apdat_.saveGame(true);
			}

			// the pad's debug button sends KEY_0
			if (Config.DEBUG && canvas_.checkKeyPulse(MyCanvas.KEY_0))
			{
				push(new DebugForm());
			}
			return true;
		}

		public override void draw(Graphics g)
		{
			base.draw(g);
			apdat_.fieldMapMana.drawMap(g);
		}

		public override bool onTouchEvent(TouchEvent e)
		{
			if (e.component.id == TOUCH_ID_MAP_DRAG)
			{
				apdat_.fieldMapMana.onTouchCamera(e.type, e.component.value, e);
				return true;
			}
			return false;
		}

		// The window, menu or map that owns the touch values now: 0 the front event window, 1 AppData
		// (the menus other than the main menu, and the system menu), 2 the map.
		private int getOwner()
		{
			if (apdat_.subEvent.Count > 0)
			{
				return 0;
			}
			FieldMapManager fmm = apdat_.fieldMapMana;
			if (fmm.proExeNum_ == FieldMapManager.PRO_SAVE ||
				(fmm.proExeNum_ == FieldMapManager.PRO_MENU_MODE && apdat_.menuState != AppData.MENU_MAIN_SELECT))
			{
				return 1;
			}
			return 2;
		}

		public override int getTouchValue(int type, int index)
		{
			if (routing_)
			{
				return base.getTouchValue(type, index);
			}
			routing_ = true;
			try
			{
				int owner = getOwner();
				if (owner == 0)
				{
					return ((EventWindow)apdat_.subEvent[0]).getTouchValue(type, index);
				}
				if (owner == 1)
				{
					return apdat_.getTouchValue(type, index);
				}
				return apdat_.fieldMapMana.getTouchValue(type, index);
			}
			finally
			{
				routing_ = false;
			}
		}

		public override void setTouchValue(int type, int value)
		{
			if (routing_)
			{
				base.setTouchValue(type, value);
				return;
			}
			routing_ = true;
			try
			{
				int owner = getOwner();
				if (owner == 0)
				{
					((EventWindow)apdat_.subEvent[0]).setTouchValue(type, value);
				}
				else if (owner == 1)
				{
					apdat_.setTouchValue(type, value);
				}
				else
				{
					apdat_.fieldMapMana.setTouchValue(type, value);
				}
			}
			finally
			{
				routing_ = false;
			}
		}
	}
}
