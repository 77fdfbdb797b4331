using mySystem.common;
using mySystem.io;
using mySystem.ui;

namespace appli.resource
{
	/// <summary>
	/// The online ranking: sends the play high score and shows the rank the server answers.
	/// </summary>
	public class NetRank
	{
		// the ranking page opened in the browser
		public static string siteURL;

		public static void init()
		{
			siteURL = Config.URL_RANKING;
		}

		public static string getHttpErrorText()
		{
			string text = Http.getErrorText();
			return text != null ? text : string.Empty;
		}

		/// <summary>
		/// One visit to the ranking: send the score once, then show the answer until a key closes it.
		/// </summary>
		public class RankSample
		{
			public static readonly int ERR_STATE_NONE = 0;
			public static readonly int ERR_STATE_HTTP = 1;
			public static readonly int ERR_STATE_SCORE_ZERO = 2;

			public int errState;
			private bool sent_;
			private string[] answer_;

			public void init()
			{
				errState = ERR_STATE_NONE;
				sent_ = false;
				answer_ = new string[0];
			}

			/// <summary>
			/// True when the visit is over. After a failed send the next call ends it.
			/// </summary>
			public bool update()
			{
				MyCanvas gc = MyCanvas.getInstance();
				if (sent_)
				{
					return answer_.Length == 0 || gc.getKeyD(MyCanvas.KEY_SELECT) || gc.getKeyD(MyCanvas.KEY_SOFT_2);
				}
				sent_ = true;
				AppData ap = AppData.getInstance();
				long score = ap.getPlayHighscore();
				if (score <= 0)
				{
					errState = ERR_STATE_SCORE_ZERO;
					return false;
				}
				try
				{
					string body = ap.player.playerName + "\n" + score;
					Http.connect(Config.URL_REGIST_SCORE, System.Text.Encoding.UTF8.GetBytes(body), true);
					byte[] rank = Http.connect(Config.URL_GET_SCORE, null, false);
					answer_ = MyCanvas.split(System.Text.Encoding.UTF8.GetString(rank), "\n");
				}
				catch (System.Exception)
				{
					errState = ERR_STATE_HTTP;
				}
				return false;
			}

			public void draw(Graphics g)
			{
				MyCanvas gc = MyCanvas.getInstance();
				int[] pos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_NET_RANKING], 200, 120);
				gc.setOffsetPos(pos[0], pos[1]);
				gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				for (int i = 0; i < answer_.Length && i < 6; i++)
				{
					gc.drawString(g, answer_[i], 12, 40 + i * 14);
				}
				gc.setOffsetPos(0, 0);
			}
		}
	}
}
