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
					"drag 240 400 100 300\nwait 10\nkey select\nwait 20\nkey select\nwait 20\nscreen\nkey select\nwait 5\nscreen\ntap 420 615\nwait 10\nscreen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(4, parts.Length);
				Assert.Contains("使用卡牌  0中  0/30张", parts[1]);
				// the whole frame was drawn, down to the soft key
				Assert.Contains("もどる", parts[1]);
				// select on the empty list chooses nothing: the list stays, with no error dialog
				Assert.Contains("使用卡牌  0中  0/30张", parts[2]);
				Assert.DoesNotContain("错误", parts[2]);
				Assert.Contains("設定メニュー", Last(s));
			}
		}

		// the office's service 案内 as in the test above: its guests are the ones who visit
		private const string OfficeService = "key select\nwait 20\ntap 100 126\nwait 20\ntap 120 212\nwait 20\ntap 80 212\nwait 20\ntap 420 615\nwait 10\ntap 420 615\nwait 10\n";

		// From the office, right and down held move the cursor over the hotel (民宿), then on to the pond.
		private static string Cursor(int frames)
		{
			return "hold right\nhold down\nwait " + frames + "\nrelease right\nrelease down\nwait 3\n";
		}

		// The card shop of the first month: its talk, もどる, the farewell talk.
		private const string CardShop = "key select\nwait 20\ntap 420 615\nwait 10\nkey select\nwait 10\n";

		[Fact]
		public void HotelDishIsPaidByGuestsAfterTheirVisit()
		{
			using (GameRun game = new GameRun())
			{
				// 变更料理, its add row, pick 定食, もどる twice
				string s = game.Run(NewGame + OfficeService + Cursor(7) +
					"key select\nwait 20\ntap 100 126\nwait 20\ntap 120 212\nwait 20\ntap 80 212\nwait 20\nscreen\ntap 420 615\nwait 10\ntap 420 615\nwait 10\n" +
					// the office guests come and pay; after the shop they stay a while, then go to the hotel;
					// menu, 収支集計 (its year page): a week's present on the hotel would open the appraisal on select
					"wait 400\n" + CardShop + "screen\nwait 150\n" + GameRun.Menu(3, 1) + "screen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(4, parts.Length);
				// the dish is set: its price is the hotel's, and one slot of two is left
				Assert.Contains("label 66,208 定食", parts[1]);
				Assert.Contains("1种可追加", parts[1]);
				Assert.Contains("314,454 100金", parts[1]);
				long before = Money(parts[2]);
				// the money the hotel's guests paid this year, in on the 宿泊 row
				Assert.Contains("label 40,264 宿泊", parts[3]);
				Assert.Matches(@"label \d+,264 [1-9][\d,]*金", parts[3]);
				Assert.True(Money(parts[3]) >= before + 100);
			}
		}

		private static long Money(string screen)
		{
			return long.Parse(System.Text.RegularExpressions.Regex.Match(screen, @"label \d+,28 ([\d,]+)\n").Groups[1].Value.Replace(",", ""));
		}

		[Fact]
		public void ResearchOpensToursATourOnGrassDrawsPayingGuests()
		{
			using (GameRun game = new GameRun())
			{
				// debug form: 10,000 held until 1,000,000 is on hand, then 全部巡演解锁
				string debug = "key 0\nwait 10\nkey down\nkey down\nkey down\nhold select\nwait 62\nrelease select\nwait 3\n"
					+ "key down\nkey down\nkey down\nkey down\nkey down\nkey down\nkey down\nkey select\nwait 5\nkey soft2\nwait 5\nkey soft2\nwait 10\n";
				// menu, research 開拓: right held up to its cost, decide
				string research = GameRun.Menu(1, 1) + "key select\nwait 3\n"
					+ "hold right\nwait 115\nrelease right\nkey down\nwait 3\nkey select\nwait 5\nscreen\nkey select\nwait 10\nkey soft2\nwait 10\n";
				// the research ends in its week: its message, then the tour's place is chosen (grass below the office)
				string tour = "wait 230\nscreen\nkey select\nwait 10\nhold down\nwait 8\nrelease down\nwait 3\nkey select\nwait 10\nscreen\n"
					+ "key down\nkey down\nwait 3\nkey select\nwait 40\nscreen\nkey select\nwait 310\n";
				string s = game.Run(NewGame + debug + research + tour + CardShop + "wait 300\nscreen\n");
				string[] parts = s.Split("form: GameForm");
				Assert.Equal(6, parts.Length);
				Assert.Contains("投资了1,000,000金", parts[1]);
				Assert.Contains("お知らせです。", parts[2]);
				// the tour window on the chosen grass: three months at 1,000 a month
				Assert.Contains("草原3", parts[3]);
				Assert.Contains("ツアー作成", parts[3]);
				Assert.Contains("3,000金", parts[3]);
				Assert.Contains("举办ツアー", parts[4]);
				Assert.Equal(Money(parts[3]) - 3000, Money(parts[4]));
				// guests came to the tour and paid 100 each (the office has no service: no other guests)
				Assert.True(Money(parts[5]) >= Money(parts[4]) + 100);
			}
		}

		[Fact]
		public void PondStockedFromThePictureBookBaitedThenFishedGivesACatch()
		{
			using (GameRun game = new GameRun())
			{
				// debug form: every fish in the picture book (+5), then 10 bait
				string debug = "key 0\nwait 10\nkey select\nwait 10\nkey soft2\nwait 10\nkey down\nkey down\nkey down\nkey down\nkey select\nwait 5\nkey soft2\nwait 10\n";
				// the pond: 变更鱼, its add row, pick フナ from the picture book, もどる
				string stock = Cursor(14) + "key select\nwait 20\nscreen\ntap 100 190\nwait 20\ntap 120 212\nwait 20\ntap 80 212\nwait 20\ntap 420 615\nwait 10\n";
				// 撒鱼饵: 5 -> 10 bait, decide; the result page and back to the commands
				string bait = "tap 100 254\nwait 20\nkey right\nkey right\nkey right\nkey right\nkey right\nkey down\nwait 3\nkey select\nwait 100\nkey select\nwait 20\nscreen\nkey select\nwait 20\n";
				// 去钓鱼: cast, then select pressed again and again strikes and reels in (the bite comes at random)
				System.Text.StringBuilder fish = new System.Text.StringBuilder("tap 100 126\nwait 20\nscreen\n");
				for (int i = 0; i < 80; i++) fish.Append(i % 4 == 3 ? "key select\nwait 2\nscreen\n" : "key select\nwait 2\n");
				string s = game.Run(NewGame + debug + stock + bait + fish);
				string[] parts = s.Split("form: GameForm");
				Assert.Contains("去钓鱼", parts[1]);
				Assert.Contains("label 320,520 0\n", parts[1]);
				// one fish bred from the bait
				Assert.Contains("+1条", parts[2]);
				Assert.Contains("池塘", parts[3]);
				// the catch window: the fish, its size and what it sold for
				Assert.Contains(parts, p => System.Text.RegularExpressions.Regex.IsMatch(p, @"フナ\n.*\d+cm\n.*\d+金\n"));
			}
		}
	}
}
