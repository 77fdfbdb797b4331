using Xunit;

namespace Appli.Tests
{
	/// <summary>Jobs in the main game: GameForm drives FieldMapManager from a new game on.</summary>
	public class FieldJobTests
	{
		// boot, START, the empty slot, then the two pages of the steward's welcome talk
		private const string NewGame = "wait 200\ntap 210 340\nwait 20\ntap 230 330\nwait 20\ntap 240 400\nwait 30\ntap 240 400\nwait 30\n";

		// The part of the screen after the last "form:" line.
		private static string Last(string screen)
		{
			return screen.Substring(screen.LastIndexOf("form:"));
		}

		[Fact]
		public void OfficeServiceBringsGuestsWhoPayAsWeeksPass()
		{
			using (GameRun game = new GameRun())
			{
				string s = game.Run(NewGame +
					// the cursor starts on the office: open it, 变更服务, のサービス追加, pick 案内
					"key select\nwait 20\ntap 100 126\nwait 20\ntap 120 212\nwait 20\ntap 80 212\nwait 20\nscreen\n" +
					// もどる twice, back on the map; a week passes and a car comes
					"tap 420 615\nwait 10\ntap 420 615\nwait 10\nscreen\nwait 330\nscreen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(4, parts.Length);
				// the touch values reached the office dialog through GameForm: the service is set
				Assert.Contains("label 66,208 案内", parts[1]);
				Assert.Contains("1种可追加", parts[1]);
				// the map again, nothing earned yet: the starting money
				Assert.Matches(@"label \d+,28 500,000\n", parts[2]);
				Assert.Contains("設定メニュー", parts[2]);
				// the guests paid: the money shown has grown
				Assert.DoesNotContain(",28 500,000\n", parts[3]);
				Assert.Matches(@"label \d+,28 500,\d{3}\n", parts[3]);
			}
		}

		[Fact]
		public void DragPansToAGroundTileAndAWorkTakesMoneyAndRaisesIt()
		{
			using (GameRun game = new GameRun())
			{
				string s = game.Run(NewGame +
					// a drag moves the view; the cursor follows it off the office onto grass
					"drag 240 400 100 300\nwait 10\nkey select\nwait 20\nscreen\n" +
					// 改良, the work list
					"key down\nwait 5\nkey select\nwait 20\nscreen\n" +
					// the second work needs no materials: it starts, then ends with the rise
					"key down\nwait 5\nkey select\nwait 20\nscreen\nwait 200\nscreen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(5, parts.Length);
				Assert.Contains("草原2", parts[1]);
				Assert.DoesNotContain("案内所", parts[1]);
				Assert.Contains("改良", parts[1]);
				Assert.Contains("改良工事を開始", parts[2]);
				Assert.Contains("小整地", parts[2]);
				// money taken (the work costs 100) and the steward says it began
				Assert.Matches(@"label \d+,28 499,900\n", parts[3]);
				Assert.Contains("小整地开始了", parts[3]);
				// the result page: each parameter of the tile raised
				Assert.Contains("小整地完成", parts[4]);
				Assert.Matches(@"label \d+,\d+ \+[1-9]\d*\n", parts[4]);
			}
		}

		[Fact]
		public void UseCardWithNoCardsShowsAnEmptyListAndGoesBack()
		{
			using (GameRun game = new GameRun())
			{
				string s = game.Run(NewGame +
					"drag 240 400 100 300\nwait 10\nkey select\nwait 20\nkey select\nwait 20\nscreen\ntap 420 615\nwait 10\nscreen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(3, parts.Length);
				Assert.Contains("使用卡牌  0中  0/30张", parts[1]);
				// the whole frame was drawn, down to the soft key
				Assert.Contains("もどる", parts[1]);
				Assert.Contains("設定メニュー", Last(s));
			}
		}
	}
}
