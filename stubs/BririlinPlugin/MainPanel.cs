// Stand-in for the native plug-in (not the real plug-in): the native text-entry panel.
// There is no native window. The host gives the text the player would type with
// MainPanel.setHostAnswer(line) (null = the player cancelled); the shown panel takes it as its
// answer the next time the game polls buttonPressed(). An answer set before show() waits for the
// next panel. MainPanel.waiting is the shown panel that has no answer yet (null if none).

namespace BririlinPlugin
{
	public class MainPanel
	{
		private static bool hostAnswered_;
		private static string hostAnswer_;

		private string message_;
		private string defaultText_;
		private int maxLength_;
		private string itemName_;
		private bool shown_;
		private bool pressed_;
		private string result_;

		/// <summary>The shown panel still waiting for an answer, or null.</summary>
		public static MainPanel waiting { get; private set; }

		/// <summary>The next answer (null cancels).</summary>
		public static void setHostAnswer(string answer)
		{
			hostAnswer_ = answer;
			hostAnswered_ = true;
		}

		public MainPanel(string message, string defaultText) : this(message, defaultText, 0)
		{
		}

		/// <summary>maxLength counts half-width units (a character above U+00FF counts 2); 0 = no limit.</summary>
		public MainPanel(string message, string defaultText, int maxLength)
		{
			message_ = message;
			defaultText_ = defaultText;
			maxLength_ = maxLength;
		}

		public void setItemName(string name)
		{
			itemName_ = name;
		}

		public void show()
		{
			shown_ = true;
			waiting = this;
		}

		/// <summary>True once the panel has its answer (OK or cancel).</summary>
		public bool buttonPressed()
		{
			if (shown_ && !pressed_ && hostAnswered_)
			{
				result_ = limit(hostAnswer_);
				hostAnswered_ = false;
				hostAnswer_ = null;
				pressed_ = true;
				if (waiting == this)
				{
					waiting = null;
				}
			}
			return pressed_;
		}

		/// <summary>The text entered, or null if cancelled.</summary>
		public string getResult()
		{
			return result_;
		}

		public string getMessage()
		{
			return message_;
		}

		public string getItemName()
		{
			return itemName_;
		}

		public string getDefaultText()
		{
			return defaultText_;
		}

		private string limit(string text)
		{
			if (text == null || maxLength_ <= 0)
			{
				return text;
			}
			int units = 0;
			for (int i = 0; i < text.Length; i++)
			{
				units += text[i] > 0xFF ? 2 : 1;
				if (units > maxLength_)
				{
					return text.Substring(0, i);
				}
			}
			return text;
		}
	}
}
