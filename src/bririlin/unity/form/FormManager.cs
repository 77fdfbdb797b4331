using System.Collections.Generic;
using mySystem.ui;

namespace bririlin.unity.form
{
	/// <summary>
	/// The stack of forms (index 0 = the main window at the bottom). execute() runs once a frame
	/// (MyCanvas.Update calls it): preUpdate, the top form's init() the first time it is on top or
	/// after its init flag was cleared (resume() when it is on top again), its update(), updated, preDraw, the forms' draw (the top
	/// one, or the whole stack if drawAllForms() was asked for this frame), the surfaces, drawn.
	/// The back key at the root form asks doTerminationDialog().
	/// </summary>
	public class FormManager
	{
		protected List<FormBase> formStack_ = new List<FormBase>();
		/// <summary>The form that was on top at the last update.</summary>
		protected FormBase currentForm_;
		/// <summary>Draw the whole stack this frame.</summary>
		protected bool drawall_;
		/// <summary>The user chose to quit.</summary>
		protected bool termination_;
		protected Dialog terminationDialog_;

		private bool pause_;
		private bool backHeld_;

		protected FormManager()
		{
		}

		/// <summary>One frame of the forms.</summary>
		public virtual void execute()
		{
			Canvas_ canvas = Canvas_.getInstance();
			if (formStack_.Count > 0 && !pause_)
			{
				preUpdate();
				FormBase top = getTopForm();
				if (top != currentForm_ || !top.initialized_)
				{
					currentForm_ = top;
					if (!top.initialized_)
					{
						top.initialized_ = true;
						top.init();
					}
					else
					{
						top.resume();
					}
				}
				if (getTopForm() == top)
				{
					top.update();
				}
				updated();
				checkBackKey(canvas);
			}
			preDraw();
			Graphics g = canvas != null ? canvas.getGraphics() : null;
			// With no form left the game has ended: nothing is drawn.
			if (g != null && formStack_.Count > 0)
			{
				drawForms(g);
				canvas.drawSurfaces(g);
			}
			drawn();
		}

		private void checkBackKey(Canvas_ canvas)
		{
			if (canvas == null)
			{
				return;
			}
			bool back = (canvas.getKeypadState() & (1 << Display.KEY_BACK)) != 0;
			if (back && !backHeld_ && formStack_.Count == 1 && terminationDialog_ == null)
			{
				if (doTerminationDialog())
				{
					termination_ = true;
					removeAllForms();
				}
			}
			backHeld_ = back;
		}

		private void drawForms(Graphics g)
		{
			int from = drawall_ ? 0 : formStack_.Count - 1;
			drawall_ = false;
			for (int i = (from < 0 ? 0 : from); i < formStack_.Count; i++)
			{
				// A form put on the stack during this frame's update is drawn once it has run init.
				if (formStack_[i].initialized_)
				{
					formStack_[i].draw(g);
				}
			}
		}

		protected virtual void preUpdate()
		{
		}

		protected virtual void updated()
		{
		}

		protected virtual void preDraw()
		{
		}

		protected virtual void drawn()
		{
		}

		/// <summary>Back key at the root form: true quits at once; false leaves it to a dialog.</summary>
		protected virtual bool doTerminationDialog()
		{
			return true;
		}

		/// <summary>The app comes back: the top form resumes.</summary>
		public virtual void resume()
		{
			FormBase top = getTopForm();
			if (top != null)
			{
				top.resume();
			}
		}

		public bool push(FormBase form)
		{
			form.initialized_ = false;
			form.mainWindow_ = formStack_.Count == 0;
			formStack_.Add(form);
			return true;
		}

		/// <summary>Inserts form just before or after position.</summary>
		public virtual bool push(FormBase position, FormBase form, bool before)
		{
			int i = formStack_.IndexOf(position);
			if (i == -1)
			{
				return false;
			}
			form.initialized_ = false;
			form.mainWindow_ = false;
			formStack_.Insert(before ? i : i + 1, form);
			return true;
		}

		/// <summary>Removes the top form.</summary>
		public bool pop()
		{
			FormBase top = getTopForm();
			if (top == null)
			{
				return false;
			}
			return removeForm(top);
		}

		public virtual bool removeForm(FormBase form)
		{
			int i = formStack_.IndexOf(form);
			if (i == -1)
			{
				return false;
			}
			form.finish();
			formStack_.RemoveAt(i);
			if (currentForm_ == form)
			{
				currentForm_ = null;
			}
			return true;
		}

		/// <summary>Finishes and removes every form, top first.</summary>
		public bool removeAllForms()
		{
			for (int i = formStack_.Count - 1; i >= 0; i--)
			{
				if (i < formStack_.Count)
				{
					removeForm(formStack_[i]);
				}
			}
			formStack_.Clear();
			currentForm_ = null;
			return true;
		}

		/// <summary>Replaces the whole stack by this form (its init() runs at the next execute).</summary>
		public void changeCurrentForm(FormBase form)
		{
			removeAllForms();
			push(form);
		}

		public FormBase getTopForm()
		{
			return formStack_.Count > 0 ? formStack_[formStack_.Count - 1] : null;
		}

		/// <summary>The form at index i (0 = bottom), or null.</summary>
		public FormBase getForm(int i)
		{
			return (i >= 0 && i < formStack_.Count) ? formStack_[i] : null;
		}

		public int getFormsNum()
		{
			return formStack_.Count;
		}

		/// <summary>Debug pause: the forms are drawn but not updated.</summary>
		public bool isPause()
		{
			return pause_;
		}

		public void setPause(bool pause)
		{
			pause_ = pause;
		}

		/// <summary>Draw the whole stack this frame, not only the top form.</summary>
		public void drawAllForms()
		{
			drawAllForms(false);
		}

		/// <summary>Draw the whole stack this frame; flush draws it now as well.</summary>
		public virtual void drawAllForms(bool flush)
		{
			drawall_ = true;
			if (flush)
			{
				Canvas_ canvas = Canvas_.getInstance();
				Graphics g = canvas != null ? canvas.getGraphics() : null;
				if (g != null)
				{
					drawForms(g);
				}
			}
		}
	}
}
