using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace bririlin.unity.form
{
	/// <summary>
	/// The platform (native) dialog: a title, a text and one or two buttons.
	/// show() puts it on screen; the canvas draws the front dialog in OnGUI and a tap on a button
	/// answers it. On the main thread show() returns at once (getResult() stays -1 until the
	/// answer); on a worker thread it waits for the answer and returns it.
	/// </summary>
	public class Dialog
	{
		public const int DIALOG_INFO = 0;
		public const int DIALOG_YESNO = 1;

		public const int BUTTON_OK = 0x01;
		public const int BUTTON_CANCEL = 0x02;
		public const int BUTTON_YES = 0x04;
		public const int BUTTON_NO = 0x08;

		private static readonly object lock_ = new object();
		/// <summary>Dialogs on screen, the front one last.</summary>
		private static List<Dialog> shown_ = new List<Dialog>();
		private static int mainThreadId_ = 0;

		public int id_;

		private int type_;
		private string title_;
		private string text_ = string.Empty;
		private int result_ = -1;
		private Action onYes_;
		private Action onNo_;

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
		}

		/// <summary>onYes runs when YES (or OK) is chosen, onNo for NO; both on the main thread.</summary>
		public Dialog(int type, string title, Action onYes, Action onNo) : this(type, title)
		{
			onYes_ = onYes;
			onNo_ = onNo;
		}

		public void setText(string text)
		{
			text_ = text;
		}

		public int getType()
		{
			return type_;
		}

		/// <summary>The button chosen (BUTTON_*), or -1 while unanswered.</summary>
		public int getResult()
		{
			lock (lock_)
			{
				return result_;
			}
		}

		/// <summary>Shows the dialog (again, if it was answered before).</summary>
		public int show()
		{
			lock (lock_)
			{
				result_ = -1;
				if (!shown_.Contains(this))
				{
					shown_.Add(this);
				}
				if (mainThreadId_ == 0 || Thread.CurrentThread.ManagedThreadId == mainThreadId_)
				{
					return result_;
				}
				while (result_ == -1)
				{
					Monitor.Wait(lock_);
				}
				return result_;
			}
		}

		/// <summary>Called by the canvas on the main thread before it draws.</summary>
		internal static void setMainThread()
		{
			mainThreadId_ = Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>True while a dialog is on screen (the game gets no touches then).</summary>
		internal static bool isShowing()
		{
			lock (lock_)
			{
				return shown_.Count > 0;
			}
		}

		/// <summary>Draws the front dialog (GUI.Box with title and text, a GUI.Button per button)
		/// and answers it when a button is tapped.</summary>
		internal static void drawDialogs()
		{
			Dialog d;
			lock (lock_)
			{
				if (shown_.Count == 0)
				{
					return;
				}
				d = shown_[shown_.Count - 1];
			}
			d.draw();
		}

		private void draw()
		{
			float w = Screen.width * 0.8f;
			float h = Screen.height * 0.4f;
			float x = (Screen.width - w) / 2;
			float y = (Screen.height - h) / 2;
			string text = text_ == null ? string.Empty : text_.Replace("<br>", "\n");
			GUI.Box(new Rect(x, y, w, h), title_ + "\n\n" + text);

			bool jp = mySystem.util.Language.japanese();
			float bh = h * 0.2f;
			float by = y + h - bh - h * 0.05f;
			if (type_ == DIALOG_YESNO)
			{
				float bw = w * 0.35f;
				if (GUI.Button(new Rect(x + w * 0.1f, by, bw, bh), jp ? "是" : "Yes"))
				{
					answer(BUTTON_YES);
				}
				else if (GUI.Button(new Rect(x + w * 0.55f, by, bw, bh), jp ? "否" : "No"))
				{
					answer(BUTTON_NO);
				}
			}
			else
			{
				float bw = w * 0.4f;
				if (GUI.Button(new Rect(x + (w - bw) / 2, by, bw, bh), jp ? "确定" : "OK"))
				{
					answer(BUTTON_OK);
				}
			}
		}

		private void answer(int button)
		{
			lock (lock_)
			{
				result_ = button;
				shown_.Remove(this);
				Monitor.PulseAll(lock_);
			}
			if (button == BUTTON_NO || button == BUTTON_CANCEL)
			{
				if (onNo_ != null)
				{
					onNo_();
				}
			}
			else if (onYes_ != null)
			{
				onYes_();
			}
		}
	}
}
