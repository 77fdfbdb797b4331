using mySystem.surface;
using mySystem.ui;

namespace bririlin.unity.form
{
	/// <summary>
	/// A screen on the FormManager's stack. The manager calls init() once when the form first
	/// comes on top, then update() and draw(g) every frame; resume() when it is on top again after
	/// the form above went away; finish() when it is removed.
	/// </summary>
	public class FormBase
	{
		protected int id_;

		/// <summary>Set by the manager after init(); cleared when the form is removed, so a form that
		/// is used again is initialised again.</summary>
		protected internal bool initialized_;
		/// <summary>Set by the manager when the form went onto an empty stack (a main window).</summary>
		internal bool mainWindow_;

		public FormBase(int id)
		{
			id_ = id;
		}

		public int getId()
		{
			return id_;
		}

		public virtual bool init()
		{
			return true;
		}

		public virtual bool update()
		{
			return true;
		}

		public virtual void draw(Graphics g)
		{
		}

		public virtual bool resume()
		{
			return true;
		}

		public virtual bool finish()
		{
			return true;
		}

		/// <summary>A touch on a game surface while this form is on top; true if used.</summary>
		public virtual bool onTouchEvent(TouchEvent e)
		{
			return false;
		}

		/// <summary>Value shown by a touch component of the given type (see TouchValueAccessor).</summary>
		public virtual int getTouchValue(int type, int index)
		{
			return 0;
		}

		/// <summary>Value set by a touch component of the given type (see TouchValueAccessor).</summary>
		public virtual void setTouchValue(int type, int value)
		{
		}

		/// <summary>True for a main window: a form that went onto an empty stack.</summary>
		public bool checkMainWindow()
		{
			return mainWindow_;
		}
	}
}
