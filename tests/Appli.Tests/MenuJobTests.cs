using System.Text;
using Xunit;
using static Appli.Tests.GameRun;

namespace Appli.Tests
{
	/// <summary>The jobs of the main game's menus and event windows, run from the start as a user would.</summary>
	public class MenuJobTests
	{
		// Boots, starts a new game in the empty slot and reads the welcome talk to its end.
		private const string NewGame = "wait 200\ntap 200 340\nwait 20\ntap 230 330\nwait 5\ntext Taro\nwait 40\nscreen\n"
			+ "tap 240 500\nwait 10\ntap 240 500\nwait 30\n";

		private const string Close = "key soft2\nwait 10\n";

		// Drags onto a grass tile and starts its second work (改良, 小整地), which costs 100.
		private const string Work = "drag 240 400 100 300\nwait 10\nkey select\nwait 20\nkey down\nwait 5\nkey select\nwait 20\nkey down\nwait 5\nkey select\nwait 20\n";

		private static string[] Screens(string output)
		{
			return output.Split("form: ");
		}

		[Fact]
		public void TalkThenInfoWindowsOpenFromTheMenu()
		{
			using (GameRun game = new GameRun())
			{
				// The menu keeps its main focus (info, 3) after a window closes; tackle is at 2.
				string[] s = Screens(game.Run(NewGame + Work
					+ Menu(3, 1) + "key right\nwait 5\nscreen\n" + Close
					+ Menu(0, 0) + "screen\n" + Close
					+ "key soft2\nwait 5\nkey up\nkey select\nwait 5\nkey select\nwait 10\nscreen\n"));
				Assert.Equal(5, s.Length);
				// talk: the player's name is put into the welcome
				Assert.Contains("ようこそ轻松自然公园さん。", s[1]);
				// money table: right turns to page 2 of 3 (this week); the work's 100 is out on its row and in the total
				Assert.Contains("収支集計 2/3", s[2]);
				Assert.Contains("今週", s[2]);
				Assert.Contains("label 40,168 仕事", s[2]);
				Assert.Contains("label 380,168 100金", s[2]);
				Assert.Contains("label 40,360 合計", s[2]);
				Assert.Contains("label 380,360 100金", s[2]);
				// fan table by category and sex
				Assert.Contains("ファンゾーン", s[3]);
				Assert.Contains("男性", s[3]);
				// tackle change: the rod owned at the start with its casting length
				Assert.Contains("道具の交換", s[4]);
				Assert.Contains("竿 Lv1", s[4]);
				Assert.Contains("5.1m", s[4]);
			}
		}

		[Fact]
		public void ResearchInvestmentIsSavedAndContinued()
		{
			using (GameRun game = new GameRun())
			{
				// research: two steps of 10,000 right, down to decide, select
				string invest = Menu(1, 1) + "key select\nwait 3\nkey right\nkey right\nkey down\nkey select\nwait 5\nscreen\n"
					+ "key select\nwait 10\n" + Close + "wait 10\n";
				// the main focus stays on action (1): system is three down
				string save = Menu(3, 0) + "screen\nkey select\nwait 10\n";
				string[] s = Screens(game.Run(NewGame + invest + save));
				Assert.Contains("投资了20,000金", s[2]);
				Assert.Contains("480,000", s[2]);
				Assert.Contains("タップするとタイトルに戻ります", s[3]);
				// the game went into record RSSYS_SAVE1 with its name
				Assert.Contains("轻松自然公园", Encoding.UTF8.GetString(game.Record(1)));

				// continue it: the slot shows the saved money, and the game comes back with the investment
				s = Screens(game.Run("wait 200\ntap 200 340\nwait 20\nscreen\ntap 230 330\nwait 10\ntap 230 330\nwait 40\n"
					+ Menu(1, 1) + "screen\n"));
				Assert.Contains(" 1年 1月1周", s[1]);
				Assert.Contains("480,000金", s[1]);
				Assert.Contains("480,000", s[2]);
				Assert.Contains("20,000金", s[2]);
				Assert.DoesNotContain("ようこそ", s[2]);
			}
		}

		[Fact]
		public void SettingIsKeptHelpPagesAndBackToTitle()
		{
			using (GameRun game = new GameRun())
			{
				string[] s = Screens(game.Run(NewGame
					+ Menu(4, 1) + "key down\nkey right\nwait 5\nscreen\n" + Close
					+ Menu(0, 2) + "screen\nkey right\nwait 5\nscreen\n" + Close
					+ Menu(0, 4) + "screen\nkey left\nkey select\nwait 20\nscreen\n"));
				// settings: BGM volume 3 -> 4
				Assert.Contains("label 150,240 4", s[2]);
				// help pages
				Assert.Contains("あそびかた 1/2", s[3]);
				Assert.Contains("あそびかた 2/2", s[4]);
				// back to title asks first (focus on no); left then select answers yes
				Assert.Contains("直接返回标题画面吗", s[5]);
				Assert.StartsWith("TitleForm", s[6]);

				// the setting was kept in the system save: a new boot shows it again
				s = Screens(game.Run(NewGame + Menu(4, 1) + "screen\n"));
				Assert.Contains("label 150,240 4", s[2]);
			}
		}

		// A tapped row sets its value on the game form (routed to the menu) before its SELECT, so the
		// tapped entry opens, not the focused one (the card list at focus 0).
		[Fact]
		public void TappedMenuRowsOpenTheirOwnEntries()
		{
			using (GameRun game = new GameRun())
			{
				// fishing, then its tackle; after closing, the mini menu's info, then its money table
				string[] s = Screens(game.Run(NewGame + "key soft2\nwait 5\ntap 70 219\nwait 5\ntap 180 222\nwait 10\nscreen\n" + Close
					+ "tap 20 268\nwait 10\ntap 180 350\nwait 10\nscreen\n"));
				Assert.Contains("道具の交換", s[2]);
				Assert.Contains("収支集計 1/3", s[3]);
			}
		}
	}
}
