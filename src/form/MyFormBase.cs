using appli.resource;
using appli.surface;
using bririlin.unity.form;
using ext.util;
using mySystem.surface;
using mySystem.ui;
using mySystem.util;

namespace form
{
	/// <summary>
	/// Base of every form of the game: the shared objects, push/pop, soft labels, window and text
	/// helpers, and the touch values every form falls back to.
	/// </summary>
	public class MyFormBase : FormBase, TouchValueAccessor
	{
		// window flags and the indexes of the rectangle drawWindow returns
		public const int WNDFLAG_BOX = 1;
		public const int WNDRET_TOP = 0;
		public const int WNDRET_LEFT = 1;
		public const int WNDRET_RIGHT = 2;
		public const int WNDRET_BOTTOM = 3;
		public const int WNDRET_BOX_LEFT = 4;
		public const int WNDRET_BOX_RIGHT = 5;
		public const int WNDRET_BOX_TOP = 6;
		public const int WNDRET_BOX_BOTTOM = 7;
		public const int WNDRET_BOX_END = 8;

		// touch value type of a fake key (low 16 bits: KEYID)
		protected const int TOUCH_TYPE_FAKE_KEY = 0x10000;

		protected AppData apdat_;
		protected MyCanvas canvas_;
		protected MyCanvas gc_;
		protected GameView view_;
		protected FormManager formMan_;
		// the in-app dialog this form is waiting on
		protected SubForm dialogForm;

		// this form's soft labels
		private string softLabelL_ = string.Empty;
		private string softLabelR_ = string.Empty;

		public MyFormBase(int formId) : base(formId)
		{
			apdat_ = AppData.getInstance();
			canvas_ = MyCanvas.getInstance();
			gc_ = canvas_;
			view_ = GameView.getInstance();
			formMan_ = FormManager.getInstance();
		}

		public override bool init()
		{
			apdat_ = AppData.getInstance();
			canvas_ = MyCanvas.getInstance();
			gc_ = canvas_;
			view_ = GameView.getInstance();
			formMan_ = FormManager.getInstance();
			canvas_.setSoftLabel(softLabelL_, softLabelR_);
			return true;
		}

		public override bool resume()
		{
			// the labels of the form above are replaced by this form's own
			canvas_.setSoftLabel(softLabelL_, softLabelR_);
			return true;
		}

		/// <summary>This form's id, which for the scene forms is also their index in MyCanvas.forms_.</summary>
		public int getMyNum()
		{
			return id_;
		}

		/// <summary>False makes the manager run init() again before the next update.</summary>
		public void setInitFlag(bool flag)
		{
			initialized_ = flag;
		}

		/// <summary>True while this form is the top of the stack.</summary>
		public bool active()
		{
			return formMan_.getTopForm() == this;
		}

		public bool push(FormBase form)
		{
			return formMan_.push(form);
		}

		/// <summary>Pushes an in-app dialog (buttons tab-separated) and keeps it in dialogForm.</summary>
		public bool push(string text, string buttons)
		{
			dialogForm = SubForm.makeDialog(text, buttons);
			return formMan_.push(dialogForm);
		}

		public bool pop()
		{
			return formMan_.pop();
		}

		/// <summary>Keeps this form's soft labels; they go to the canvas now if the form is on top,
		/// else when it comes back on top.</summary>
		public void setSoftLabel(string left, string right)
		{
			softLabelL_ = left;
			softLabelR_ = right;
			FormBase top = formMan_.getTopForm();
			if (top == null || top == this)
			{
				canvas_.setSoftLabel(left, right);
			}
		}

		/// <summary>
		/// Draws a window of w x h with a title bar, centred like AppData's windows. backAlpha
		/// (percent) darkens the screen behind it; with WNDFLAG_BOX an inner box is drawn inside the
		/// margins. Returns the rectangle, indexed by WNDRET_*.
		/// </summary>
		public int[] drawWindow(Graphics g, int w, int h, string title, int boxMarginX, int boxMarginTop, int boxMarginBottom, int backAlpha, int flags)
		{
			if (backAlpha > 0)
			{
				g.setColor(0, 0, 0, backAlpha * 255 / 100);
				g.fillRect(0, 0, view_.getGameWidth(), view_.getGameHeight());
			}
			int[] pos = AppData.drawWindow(g, -1, title, w, h, 0, null);
			int titleH = apdat_.getCommonImg(AppData.COMMON_IMG_SYSTEM_WINDOW_BAR).getHeight();

			int[] rt = new int[WNDRET_BOX_END];
			rt[WNDRET_TOP] = pos[1] + titleH;
			rt[WNDRET_LEFT] = pos[0];
			rt[WNDRET_RIGHT] = pos[0] + w;
			rt[WNDRET_BOTTOM] = pos[1] + h;
			rt[WNDRET_BOX_LEFT] = rt[WNDRET_LEFT] + boxMarginX;
			rt[WNDRET_BOX_RIGHT] = rt[WNDRET_RIGHT] - boxMarginX;
			rt[WNDRET_BOX_TOP] = rt[WNDRET_TOP] + boxMarginTop;
			rt[WNDRET_BOX_BOTTOM] = rt[WNDRET_BOTTOM] - boxMarginBottom;
			if ((flags & WNDFLAG_BOX) != 0)
			{
				AppData.drawBox(g, rt[WNDRET_BOX_LEFT], rt[WNDRET_BOX_TOP],
						rt[WNDRET_BOX_RIGHT] - rt[WNDRET_BOX_LEFT], rt[WNDRET_BOX_BOTTOM] - rt[WNDRET_BOX_TOP]);
			}
			return rt;
		}

		/// <summary>Text y of the footer line under a window box.</summary>
		public static int getBoxFooterY(int boxBottom)
		{
			return boxBottom + 5;
		}

		// text helpers
		// --------------------------------

		public static bool jp()
		{
			return Lib.jp();
		}

		public static string LT(string text)
		{
			return Lib.LT(text);
		}

		/// <summary>Translates text and fills its &lt;n&gt; marks from the tab-separated args.</summary>
		public static string LT(string text, string args)
		{
			return Lib.LT(text, args);
		}

		public static TextFormat LF(string format)
		{
			return Lib.LF(format);
		}

		public static string YEN(long value)
		{
			return YEN("金", value, true);
		}

		public static string YEN(string unit, long value)
		{
			return YEN(unit, value, true);
		}

		/// <summary>Money with its unit; with convert the amount is shown in hundreds outside
		/// Japanese, as AppData.currency does.</summary>
		public static string YEN(string unit, long value, bool convert)
		{
			if (convert && !jp())
			{
				value /= 100;
			}
			return UNI(unit, value);
		}

		/// <summary>A comma-separated value followed by its unit, e.g. "12,345P".</summary>
		public static string UNI(string unit, long value)
		{
			return Lib.LT("<0>" + unit, MyCanvas.commaSeparate(value));
		}

		// touch values
		// --------------------------------

		public override int getTouchValue(int type, int index)
		{
			return 0;
		}

		public override void setTouchValue(int type, int value)
		{
			type &= ~0xffff;
			if (type == TOUCH_TYPE_FAKE_KEY)
			{
				// the value is a key bit number, e.g. 16 clicks KEY_SELECT
				canvas_.keyClick(1 << value);
			}
		}
	}
}
