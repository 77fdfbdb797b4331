namespace appli.surface
{
	using MyCanvas = mySystem.ui.MyCanvas;
	using Image = mySystem.ui.Image;
	using Graphics = mySystem.ui.Graphics;
	using SurfaceBase = mySystem.surface.SurfaceBase;
	using TouchOption = mySystem.surface.TouchOption;
	using TouchEvent = mySystem.surface.TouchEvent;
	using TouchComponent = mySystem.surface.TouchComponent;
	using JarInflater = mySystem.util.JarInflater;
	using AppData = appli.resource.AppData;
	using FormBase = bririlin.unity.form.FormBase;
	using FormManager = global::form.FormManager;

	/// <summary>
	/// The surface the forms are drawn on (240 units wide). Forms register their touch areas here
	/// while drawing, through the static addTouch; a tap then sets the area's touch value on the top
	/// form, and what the area's id adds: a SELECT, a key click or a held key.
	/// </summary>
	public class GameView : SurfaceBase
	{
		// key ids: bit numbers of MyCanvas's KEY_* masks
		public const int KEYID_1 = 1;
		public const int KEYID_2 = 2;
		public const int KEYID_3 = 3;
		public const int KEYID_LEFT = 12;
		public const int KEYID_UP = 13;
		public const int KEYID_RIGHT = 14;
		public const int KEYID_DOWN = 15;
		public const int KEYID_SELECT = 16;
		public const int KEYID_SOFT1 = 17;
		public const int KEYID_SOFT2 = 18;

		// touch area ids (others, e.g. 4 and 5 for buttons: the tap sets the value, and a bare key
		// id clicks that key)
		protected const int ID_START = 0;		// tap: SELECT
		protected const int ID_ARROW = 1;		// drawn arrow, tap: its key
		protected const int ID_SELECT = 2;		// tap: sets the value, then SELECT (no rectangle: whole view)
		protected const int ID_ITEM = 3;		// tap: sets the value, then SELECT
		protected const int ID_MENU = 8;		// menu row: as ID_ITEM
		protected const int ID_SUB_MENU = 9;	// sub-menu row: as ID_ITEM
		protected const int ID_ROW = 10;		// list row: as ID_ITEM
		protected const int ID_ROW2 = 11;		// list row: as ID_ITEM
		protected const int ID_SCROLL = 12;		// vertical scroll bar, drawn here
		protected const int ID_MAP_DRAG = 17;	// the map's drag area, handled by the game form
		protected const int ID_ARROW_KEY = 18;	// drawn arrow, tap: its key
		protected const int ID_ARROW_REPEAT = 23;	// drawn arrow, its key is held while touched
		protected const int ID_ARROW_TB = 30;	// drawn up/down arrow, tap: its key

		// arrows of the common image: u, v, w, h for dir 0 down, 1 right, 2 up, 3 left
		private static readonly int[][] ARROWS = new int[][] {
			new int[] { 190, 50, 8, 4 },
			new int[] { 124, 50, 4, 8 },
			new int[] { 190, 54, 8, 4 },
			new int[] { 128, 50, 4, 8 }
		};

		// height and width of the soft keys over the bottom corners, in pad units
		private const int SIDE_SOFT_W = 62;
		private const int SIDE_SOFT_H = 34;

		protected static GameView instance_;

		protected MyCanvas canvas_;

		// the marked component (FLAG_MARKER) last touched, id in the high 32 bits
		private long markerKey_ = long.MinValue;
		// the touched component was already marked when the finger went down
		private bool wasMarked_;

		private GameView() : base()
		{
			canvas_ = MyCanvas.getInstance();
		}

		public static GameView getInstance()
		{
			if (instance_ == null)
			{
				instance_ = new GameView();
			}
			return instance_;
		}

		/// <summary>The view has no images of its own in the system archive; its arrows come from
		/// the common image.</summary>
		public static void load(JarInflater jar)
		{
		}

		public override bool isGameSurface()
		{
			return true;
		}

		// size in game units
		public int getGameWidth()
		{
			return getWidth() * 100 / getScaleRatio();
		}

		public int getGameHeight()
		{
			return getHeight() * 100 / getScaleRatio();
		}

		/// <summary>Width of the pad's soft keys over the view, in game units (0 unless the pad
		/// overlaps the view).</summary>
		public int getSideSoftWidth()
		{
			GamePad pad = GamePad.getInstance();
			if (pad.getMode() != GamePad.MODE_OVERLAP)
			{
				return 0;
			}
			return SIDE_SOFT_W * pad.getScaleRatio() / getScaleRatio();
		}

		public int getSideSoftHeight()
		{
			GamePad pad = GamePad.getInstance();
			if (pad.getMode() != GamePad.MODE_OVERLAP)
			{
				return 0;
			}
			return SIDE_SOFT_H * pad.getScaleRatio() / getScaleRatio();
		}

		// touch areas
		// --------------------------------

		/// <summary>The whole view.</summary>
		public static void addTouch(int id)
		{
			addTouch(id, 0, null);
		}

		public static void addTouch(int id, TouchOption option)
		{
			addTouch(id, 0, option);
		}

		public static void addTouch(int id, int value, TouchOption option)
		{
			GameView view = getInstance();
			view.addTouchComponent(id, 0, 0, view.getGameWidth(), view.getGameHeight(), value, option);
		}

		public static void addTouch(Graphics g, int id, int x, int y, int w, int h, int value)
		{
			addTouch(g, id, x, y, w, h, value, null);
		}

		/// <summary>An area drawn at (x, y) in g's origin. A scroll bar (ID_SCROLL) is drawn here.</summary>
		public static void addTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			GameView view = getInstance();
			if (id == ID_SCROLL && option != null && option.scroll_ != null)
			{
				int[] scroll = option.scroll_;
				int pos = getAccessor() == null ? 0 : getAccessor().getTouchValue(value, 0);
				view.drawVerticalScroll(g, x, y, w, h, pos, scroll[0], scroll[1], view.checkTouch(id, value), 0);
			}
			int ox = g.getOriginX();
			int oy = g.getOriginY();
			TouchComponent c = view.addTouchComponent(id, x + ox, y + oy, w, h, value, option);
			c.setPaint(x + ox, y + oy);
		}

		/// <summary>Draws an arrow image (null: the common arrow pointing dir, 0 down 1 right 2 up
		/// 3 left) at (x, y) and registers it for the key keyId.</summary>
		public static void addTouch(Graphics g, int id, int x, int y, Image img, int dir, int keyId, TouchOption option)
		{
			int w, h;
			if (img != null)
			{
				w = img.getWidth();
				h = img.getHeight();
				g.drawImage(img, x, y);
			}
			else
			{
				int[] a = ARROWS[dir];
				w = a[2];
				h = a[3];
				g.drawImage(AppData.getInstance().getCommonImg(AppData.COMMON_IMG_COMMON), x, y, a[0], a[1], w, h);
			}
			int ox = g.getOriginX();
			int oy = g.getOriginY();
			TouchComponent c = getInstance().addTouchComponent(id, x + ox, y + oy, w, h, keyId, option);
			c.setPaint(x + ox, y + oy);
		}

		/// <summary>True while the marked component last touched is (id, value).</summary>
		public static bool checkMarker(int id, int value)
		{
			return getInstance().markerKey_ == new TouchComponent(id, 0, 0, 0, 0, value, null).getKey();
		}

		/// <summary>Vertical scroll bar: the knob shows largeChange of maximum rows from value on.
		/// pressed lights the knob; knobMargin insets it in the bar.</summary>
		public void drawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange, bool pressed, int knobMargin)
		{
			g.setColor(200, 200, 200);
			g.fillRect(x, y, w, h);
			int knobH = h;
			int knobY = y;
			if (maximum > largeChange)
			{
				knobH = h * largeChange / maximum;
				knobY = y + (h - knobH) * value / (maximum - largeChange);
			}
			if (pressed)
			{
				g.setColor(MyCanvas.DEFAULT_CURSOR_COLOR);
			}
			else
			{
				g.setColor(MyCanvas.DEFAULT_COLOR_BLUE);
			}
			g.fillRect(x + knobMargin, knobY + knobMargin, w - knobMargin * 2, knobH - knobMargin * 2);
		}

		// touch events
		// --------------------------------
		// The surface manager sends every event here first, then to the top form (onTouchEvent)
		// and sets the area's touch value (and its extend values) on the form: on a tap, or while a
		// slider or scroll bar is touched. What is left here is what the area's id adds to that.

		/// <summary>The form whose touch values the areas show and set: the top form.</summary>
		private static FormBase getAccessor()
		{
			return FormManager.getInstance().getTopForm();
		}

		protected override void onTouchEvent(TouchEvent e)
		{
			FormBase form = getAccessor();
			if (form == null)
			{
				return;
			}
			TouchComponent c = e.component;
			int type = e.type;

			if (type == TouchEvent.TYPE_BEGIN)
			{
				long key = c.getKey();
				wasMarked_ = (markerKey_ == key);
				markerKey_ = c.hasFlag(TouchOption.FLAG_MARKER) ? key : long.MinValue;
			}

			switch (c.id)
			{
				case ID_MAP_DRAG:
					break;
				case ID_ARROW_REPEAT:
					// the key stays down while the finger is on the arrow
					if (type == TouchEvent.TYPE_BEGIN || type == TouchEvent.TYPE_SLIDE_MOVE_IN)
					{
						canvas_.keyDown(1 << c.value);
					}
					else if (type == TouchEvent.TYPE_FINISH || type == TouchEvent.TYPE_CANCEL
						|| type == TouchEvent.TYPE_MOVE_OUT || type == TouchEvent.TYPE_SLIDE_MOVE_OUT)
					{
						canvas_.keyUp(1 << c.value);
					}
					break;
				case ID_SCROLL:
					if (type == TouchEvent.TYPE_DRAG || type == TouchEvent.TYPE_FINISH)
					{
						keepSelectionShown(form, c);
					}
					break;
				default:
					if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
					{
						tap(c);
					}
					break;
			}
		}

		private void tap(TouchComponent c)
		{
			switch (c.id)
			{
				case ID_START:
					canvas_.keyClick(MyCanvas.KEY_SELECT);
					break;
				case ID_ARROW:
				case ID_ARROW_KEY:
				case ID_ARROW_TB:
					canvas_.keyClick(1 << c.value);
					break;
				case ID_SELECT:
				case ID_ITEM:
				case ID_MENU:
				case ID_SUB_MENU:
				case ID_ROW:
				case ID_ROW2:
					// the value is set by the tap; a marked area is chosen by the first tap and
					// confirmed by the next
					if (!c.hasFlag(TouchOption.FLAG_MARKER) || wasMarked_)
					{
						canvas_.keyClick(MyCanvas.KEY_SELECT);
					}
					break;
				default:
					// a value without a type is a bare key id
					if ((c.value & ~0xffff) == 0)
					{
						canvas_.keyClick(1 << c.value);
					}
					break;
			}
		}

		/// <summary>Scroll bar: keeps the selected row (type scroll[2]) among the rows shown from the
		/// position the bar has set.</summary>
		private void keepSelectionShown(FormBase form, TouchComponent c)
		{
			int[] s = c.option.scroll_;
			int large = s[1];
			int pos = form.getTouchValue(c.value & ~0xffff, 0);
			int select = form.getTouchValue(s[2], 0);
			if (select < pos)
			{
				form.setTouchValue(s[2], pos);
			}
			else if (select >= pos + large)
			{
				form.setTouchValue(s[2], pos + large - 1);
			}
		}
	}
}
