using UnityEngine;

namespace mySystem.ui
{
	/// <summary>
	/// The i-appli Canvas on Unity: base of MyCanvas. Start creates the one Graphics component.
	/// Update starts each frame, before MyCanvas runs the forms: the surfaces take last frame's
	/// touch areas and their layout, Unity's touches/mouse become touch events, the hardware keys
	/// become the keypad state (bit 1 &lt;&lt; Display.KEY_*), MyCanvas decides its key edges and
	/// vibration, and the Graphics queue is cleared and set up for the new frame.
	/// The platform dialogs are drawn in OnGUI after the Graphics (DialogLayer).
	/// </summary>
	public class Canvas_ : MonoBehaviour
	{
		/// <summary>Which Unity key sets which Display key.</summary>
		private static readonly KeyCode[] KEYS = {
			KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
			KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9,
			KeyCode.Asterisk, KeyCode.Hash,
			KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.Return,
			KeyCode.F1, KeyCode.F2, KeyCode.Escape, KeyCode.Menu,
		};
		private static readonly int[] KEY_IDS = {
			Display.KEY_0, Display.KEY_1, Display.KEY_2, Display.KEY_3, Display.KEY_4,
			Display.KEY_5, Display.KEY_6, Display.KEY_7, Display.KEY_8, Display.KEY_9,
			Display.KEY_ASTERISK, Display.KEY_POUND,
			Display.KEY_LEFT, Display.KEY_UP, Display.KEY_RIGHT, Display.KEY_DOWN, Display.KEY_SELECT,
			Display.KEY_SOFT1, Display.KEY_SOFT2, Display.KEY_BACK, Display.KEY_MENU,
		};

		private static Canvas_ instance_ = null;

		private Graphics canvasGraphics_ = null;
		private int keypadState_ = 0;
		private string softLabel1_ = string.Empty;
		private string softLabel2_ = string.Empty;

		/// <summary>The current canvas (Display.setCurrent), else the first one started.</summary>
		public static Canvas_ getInstance()
		{
			Canvas_ c = Display.getCurrent();
			return c != null ? c : instance_;
		}

		/// <summary>Shows an information dialog (see Dialog.show for the return value).</summary>
		public static int showDialog(string title, string message)
		{
			bririlin.unity.form.Dialog dialog = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_INFO, title);
			dialog.setText(message);
			return dialog.show();
		}

		protected virtual void Start()
		{
			if (instance_ == null)
			{
				instance_ = this;
			}
			bririlin.unity.form.Dialog.setMainThread();
			GameObject go = new GameObject("Graphics");
			canvasGraphics_ = go.AddComponent<Graphics>();
			go.AddComponent<DialogLayer>();
		}

		protected virtual void Update()
		{
			MyCanvas canvas = this as MyCanvas;
			surface.SurfaceManagerBase sm = canvas != null ? canvas.getSurfaceManager() : null;
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			bririlin.unity.form.FormManager fm = app != null ? app.getFormManager() : null;

			if (sm != null)
			{
				sm.beginFrame(fm != null && fm.getFormsNum() > 0);
				if (!bririlin.unity.form.Dialog.isShowing())
				{
					sm.processInput();
				}
			}

			int state = 0;
			for (int i = 0; i < KEYS.Length; i++)
			{
				if (Input.GetKey(KEYS[i]))
				{
					state |= 1 << KEY_IDS[i];
				}
			}
			keypadState_ = state;

			if (canvas != null)
			{
				canvas.decideKeyState();
				canvas.UpdataVibration();
			}

			Graphics g = getGraphics();
			g.clearDrawingInfoList();
			g.resetRender();
			if (canvas != null)
			{
				canvas.initSystemGraphics(g);
			}
		}

		/// <summary>Draws the platform dialogs; added after the Graphics so that its OnGUI comes
		/// later and the dialogs are over the game.</summary>
		private class DialogLayer : MonoBehaviour
		{
			private void OnGUI()
			{
				bririlin.unity.form.Dialog.drawDialogs();
			}
		}

		/// <summary>Draws the surfaces over the forms (called by the FormManager each frame).</summary>
		public void drawSurfaces(Graphics g)
		{
			MyCanvas canvas = this as MyCanvas;
			surface.SurfaceManagerBase sm = canvas != null ? canvas.getSurfaceManager() : null;
			if (sm == null)
			{
				return;
			}
			g.resetRender();
			canvas.initSystemGraphics(g);
			sm.draw(g);
			sm.drawComponents(g);
		}

		/// <summary>Hardware keys held now: bit 1 &lt;&lt; Display.KEY_*.</summary>
		public int getKeypadState()
		{
			return keypadState_;
		}

		/// <summary>Width of the app area in game units (240 across the narrow side).</summary>
		public int getWidth()
		{
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			return app.getWidth() * 100 / app.getScaleRatio();
		}

		public int getHeight()
		{
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			return app.getHeight() * 100 / app.getScaleRatio();
		}

		/// <summary>The canvas's Graphics (started with the canvas).</summary>
		public Graphics getGraphics()
		{
			return canvasGraphics_;
		}

		/// <summary>Label of a soft key (Frame.SOFT_KEY_1 / SOFT_KEY_2).</summary>
		public void setSoftLabel(int key, string label)
		{
			if (key == Frame.SOFT_KEY_1)
			{
				softLabel1_ = label == null ? string.Empty : label;
			}
			else if (key == Frame.SOFT_KEY_2)
			{
				softLabel2_ = label == null ? string.Empty : label;
			}
		}

		public string getSoftLabelL()
		{
			return softLabel1_;
		}

		public string getSoftLabelR()
		{
			return softLabel2_;
		}
	}
}
