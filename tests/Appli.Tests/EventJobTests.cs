using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using static Appli.Tests.GameRun;
using appli.resource;
using appli.script;

namespace Appli.Tests
{
	/// <summary>The jobs of the event windows (news, card shop, harvest, titles, rankings) and quitting, run from the start.</summary>
	public class EventJobTests
	{
		// Boots, starts a new game in the empty slot and closes the welcome talk.
		private const string NewGame = "wait 100\ntap 240 400\nwait 20\ntap 240 340\nwait 20\nkey select\nwait 10\nkey select\nwait 30\n";

		private static string Keys(string key, int n)
		{
			return string.Concat(Enumerable.Repeat("key " + key + "\n", n));
		}

		// Runs the focused debug row and closes the dialog it shows.
		private const string DebugRow = "key select\nwait 10\nkey select\nwait 10\n";

		private static string[] Screens(string output)
		{
			return output.Split("form: ");
		}

		// Puts a present on every ground chip of slot 1's save. The map (FieldMapManager.save) follows its
		// 6x6 size; a chip (MapChip2.save) is 22 ints (defType second, presentFlag 18th), three lists of int
		// arrays, then three int arrays.
		private static void MarkPresents(GameRun game)
		{
			string file = Path.Combine(game.DataDir, "rs0", "1.rec");
			byte[] b = File.ReadAllBytes(file);
			int p = b.AsSpan().IndexOf(new byte[] { 0, 0, 0, 6, 0, 0, 0, 6 }) + 8;
			for (int chip = 0; chip < 36; chip++)
			{
				if (Int(b, p + 4) == MapChip2.DEF_TYPE_GROUND)
				{
					BinaryPrimitives.WriteInt32BigEndian(b.AsSpan(p + 17 * 4), AppData.YES);
				}
				p += 22 * 4;
				for (int list = 0; list < 3; list++)
				{
					int n = Int(b, p);
					p += 4;
					for (int i = 0; i < n; i++) p = SkipArray(b, p);
				}
				for (int i = 0; i < 3; i++) p = SkipArray(b, p);
			}
			File.WriteAllBytes(file, b);
		}

		private static int Int(byte[] b, int p)
		{
			return BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(p));
		}

		private static int SkipArray(byte[] b, int p)
		{
			return p + 4 + Math.Max(Int(b, p), 0) * 4;
		}

		[Fact]
		public void NewsIsReadAndCardShopSellsInWeekThree()
		{
			using (GameRun game = new GameRun())
			{
				// debug rows: news (4 up from the top) is read and closed; the inheritance test (4 more up)
				// lets the game speed be set to fast in the settings, so week 3 of month 1 comes sooner
				string steps = NewGame + "key 0\nwait 10\n" + Keys("up", 4) + "key select\nwait 10\nscreen\nkey select\nwait 10\nscreen\n"
					+ Keys("up", 4) + DebugRow + "key soft2\nwait 10\n" + Menu(4, 1) + "key left\nwait 5\nkey soft2\nwait 10\n"
					+ "wait 220\nscreen\nkey select\nwait 5\nscreen\nkey select\nwait 5\nscreen\n"
					+ "key select\nwait 5\nkey select\nwait 5\nscreen\nkey soft2\nwait 5\nkey select\nwait 5\nscreen\n";
				string[] s = Screens(game.Run(steps));
				Assert.Equal(8, s.Length);
				// news window, and select on its last page closes it back to the debug rows
				Assert.Contains("ニュースです。", s[1]);
				Assert.DoesNotContain("ニュース", s[2]);
				Assert.Contains("新闻", s[2]);
				// the card seller's greeting, then the stock with card 25 first
				Assert.Contains("会話ウィンドウ", s[3]);
				Assert.Contains("カード屋", s[4]);
				Assert.Contains("label 40,194 カード25", s[4]);
				Assert.Contains("label 400,194 0", s[4]);
				// buying takes its price and puts it in stock
				Assert.Contains("カード25買う", s[5]);
				Assert.Contains("499,900", s[5]);
				Assert.Contains("label 400,194 1", s[6]);
				Assert.Contains("499,900", s[6]);
				// soft key 2 and the goodbye talk leave the shop
				Assert.Contains("設定メニュー", s[7]);
				Assert.DoesNotContain("カード", s[7]);
			}
		}

		[Fact]
		public void HarvestTitlesRankingThenQuit()
		{
			using (GameRun game = new GameRun())
			{
				// debug rows: all titles (6 down), all specialties +10 (14 further down)
				string steps = NewGame + "key 0\nwait 10\n" + Keys("down", 6) + DebugRow + Keys("down", 14) + DebugRow + "key soft2\nwait 10\n"
					// action > harvest: no keeps it, yes uses one
					+ Menu(1, 2) + "screen\nkey select\nwait 5\nscreen\nkey left\nkey select\nwait 10\nscreen\n"
					+ "key select\nwait 5\nkey select\nwait 5\nkey select\nwait 5\nscreen\nkey select\nwait 30\nkey select\nwait 5\n"
					+ Menu(0, 2) + "screen\nkey soft2\nwait 10\n"
					// info (two below action) > titles, then rankings page 2
					+ Menu(2, 0) + "screen\nkey soft2\nwait 10\n"
					+ Menu(0, 3) + "key right\nwait 5\nscreen\nkey soft2\nwait 10\n"
					// back key on the map: no keeps playing, yes ends the game
					+ "key back\nwait 10\ntap 326 510\nwait 10\nscreen\nkey back\nwait 10\nscreen\ntap 150 510\nwait 10\nscreen\n";
				string[] s = Screens(game.Run(steps));
				Assert.Equal(10, s.Length);
				Assert.Contains("観光名物", s[1]);
				Assert.Contains("10个", s[1]);
				Assert.Contains("label 180,346 是", s[2]);
				Assert.Contains("10个", s[3]);
				// the used specialty draws guests, and one fewer is left
				Assert.Contains("应该能吸引来很多的人。", s[4]);
				Assert.Contains("9个", s[5]);
				// the earned title with its date
				Assert.Contains("label 214,152 新人", s[6]);
				Assert.Contains("1年 1月 1周", s[6]);
				// rankings: page 2 of 3, the park out of the top six
				Assert.Contains("人気 2/3", s[7]);
				Assert.Contains("榜外", s[7]);
				Assert.Contains("轻松自然公园", s[7]);
				Assert.DoesNotContain("结束游戏", s[8]);
				Assert.Contains("box 48,240 确认\\n\\n结束游戏", s[9]);
			}
		}

		[Fact]
		public void PresentIsKeptOnNoAndAppraisedForItsDoubledCost()
		{
			using (GameRun game = new GameRun())
			{
				game.Run(NewGame + "key soft1\nwait 10\n");
				MarkPresents(game);
				// continue slot 1; the cursor goes onto grass and select opens its present
				string steps = "wait 30\ntap 240 400\nwait 5\ntap 240 345\nwait 3\ntap 240 326\nwait 3\ntap 240 326\nwait 13\n"
					+ "drag 240 400 100 300\nwait 10\nkey select\nwait 20\nscreen\nkey right\nwait 5\nkey select\nwait 10\nscreen\n"
					// again, +5% (key 2), 是, the appraisal and its result
					+ "key select\nwait 10\nkey 2\nwait 5\nscreen\nkey select\nwait 100\nkey select\nwait 5\nkey select\nwait 10\nscreen\n"
					// action > harvest, then the chip again
					+ Menu(1, 2) + "screen\nkey soft2\nwait 10\nkey select\nwait 20\nscreen\n";
				string[] s = Screens(game.Run(steps));
				Assert.Equal(7, s.Length);
				Assert.Contains("谜之收获物", s[1]);
				Assert.Contains("名物的可能性 65%", s[1]);
				Assert.Contains("2,000金", s[1]);
				// 否 closes it and costs nothing
				Assert.DoesNotContain("谜之收获物", s[2]);
				Assert.Contains("500,000", s[2]);
				// each +5% doubles the cost
				Assert.Contains("名物的可能性 70%", s[3]);
				Assert.Contains("4,000金", s[3]);
				// the first appraisal always finds the chip's specialty
				Assert.Contains("496,000", s[4]);
				Assert.DoesNotContain("谜之收获物", s[4]);
				Assert.Contains("label 90,220 名物", s[5]);
				Assert.Contains("label 346,220 1个", s[5]);
				// the present is gone: select opens the chip's menu
				Assert.Contains("草原2", s[6]);
				Assert.Contains("改良", s[6]);
			}
		}

		[Fact]
		public void UsedCardChangesWastelandByTheCardRule()
		{
			using (GameRun game = new GameRun())
			{
				// debug row: all cards +5 (18 down); menu > card list, up wraps to card 25
				string list = "key soft2\nwait 5\nkey select\nwait 5\nkey up\nwait 5\nscreen\n";
				string steps = NewGame + "key 0\nwait 10\n" + Keys("down", 18) + DebugRow + "key soft2\nwait 10\n" + list
					// the cursor starts on the office: refused; a tap moves it to the wasteland, a second confirms
					+ "key select\nwait 10\nkey select\nwait 5\nscreen\ntap 400 260\nwait 20\nscreen\ntap 400 260\nwait 80\nscreen\n"
					+ "key select\nwait 5\nscreen\nkey select\nwait 20\n" + list + "key soft2\nwait 10\nkey select\nwait 10\nscreen\n";
				string[] s = Screens(game.Run(steps));
				Assert.Equal(8, s.Length);
				Assert.Contains("130/30张", s[1]);
				Assert.Contains("label 40,418 カード25", s[1]);
				Assert.Contains("label 402,418 5", s[1]);
				// a change card does not work on the office
				Assert.Contains("工事を使えません。", s[2]);
				Assert.Contains("荒地", s[3]);
				// change.txt: card 25 used once on wasteland makes it grassland 2
				Assert.Contains("对「荒地」使用カード251张", s[4]);
				Assert.Contains("变成了草原2", s[5]);
				// one card fewer in stock, and the chip's menu names the new panel
				Assert.Contains("129/30张", s[6]);
				Assert.Contains("label 402,418 4", s[6]);
				Assert.Contains("草原2", s[7]);
				Assert.Contains("改良", s[7]);
			}
		}
	}
}
