using System;
using Xunit;

namespace Appli.Tests
{
	/// <summary>The title's jobs, run from the start as a user would (480x800 screen, the game drawn at 2x).</summary>
	public class TitleJobTests
	{
		// intro skip (a tap anywhere), START, the regular-save row of the slot picker
		private const string Title = "wait 30\ntap 240 400\nwait 5\ntap 240 345\nwait 3\n";
		private const string Row = "tap 240 326\nwait 3\n";
		private const string SubNew = "tap 60 510\nwait 5\n";
		private const string SubDelete = "tap 290 510\nwait 5\n";
		private const string Yes = "tap 175 350\nwait 5\n";
		private const string No = "tap 305 350\nwait 5\n";

		[Fact]
		public void IntroSkipStartAndSlotPickerStartANewGameInSlotTwo()
		{
			// Off devices there is no name panel: the new game here takes the default name.
			using (GameRun game = new GameRun())
			{
				string[] s = game.Run("wait 30\nscreen\ntap 240 400\nwait 5\nscreen\ntap 240 345\nwait 3\nkey right\nscreen\n"
					+ Row + "wait 10\nscreen\n").Split("form: ");
				Assert.Equal(5, s.Length);
				Assert.StartsWith("TitleForm", s[1]);
				Assert.DoesNotContain("开始", s[1]);
				Assert.Contains("开始", s[2]);
				Assert.Contains("存档位置 2/2", s[3]);
				Assert.Contains("空位置", s[3]);
				Assert.StartsWith("GameForm", s[4]);
				Assert.Contains("ようこそ", s[4]);
			}
		}

		[Fact]
		public void SaveThenContinueOverwriteAndDeleteWithTheirConfirmations()
		{
			using (GameRun game = new GameRun())
			{
				// A new game in slot 1 (the default name off devices), the welcome talk, then the system menu's save.
				string first = game.Run(Title + Row + "wait 10\nscreen\ntap 240 400\nwait 5\ntap 240 400\nwait 5\nkey soft1\nwait 10\n");
				Assert.Contains("ようこそ轻松自然公园さん", first);

				// The picker shows what was saved; the empty interrupted row is refused; a tap marks the row, the next continues.
				string[] s = game.Run(Title + "screen\nkey up\nscreen\n" + Row + Row + "wait 10\nscreen\n").Split("form: ");
				Assert.Contains("轻松自然公园", s[1]);
				Assert.Contains("无中断存档", s[1]);
				Assert.Contains("读取存档", s[2]);
				Assert.DoesNotContain("从中断存档开始", s[2]);
				Assert.StartsWith("GameForm", s[3]);
				Assert.DoesNotContain("ようこそ", s[3]);

				// Overwrite: "从头开始" asks first; 是 starts a new game in the slot.
				s = game.Run(Title + Row + "screen\n" + SubNew + "screen\n" + Yes + "wait 10\nscreen\n").Split("form: ");
				Assert.Contains("从头开始", s[1]);
				Assert.StartsWith("SubForm", s[2]);
				Assert.Contains("覆盖当前存档", s[2]);
				Assert.StartsWith("GameForm", s[3]);
				Assert.Contains("ようこそ轻松自然公园さん", s[3]);

				// Delete: 否 keeps the save, 是 empties the slot.
				s = game.Run(Title + Row + SubDelete + "screen\n" + No + "screen\n" + Row + SubDelete + Yes + "screen\n").Split("form: ");
				Assert.StartsWith("SubForm", s[1]);
				Assert.Contains("删除当前存档", s[1]);
				Assert.StartsWith("TitleForm", s[2]);
				Assert.Contains("轻松自然公园", s[2]);
				Assert.Contains("空位置", s[3]);
				Assert.DoesNotContain("轻松自然公园", s[3]);
				Assert.Empty(game.Record(1));
			}
		}

		[Fact]
		public void HighScoreAndItsScrollingDetailPage()
		{
			using (GameRun game = new GameRun())
			{
				string[] s = game.Run("wait 30\ntap 240 400\nwait 5\ntap 60 590\nwait 5\nscreen\ntap 240 425\nwait 5\nscreen\n"
					+ "key down\nkey down\nkey down\nkey down\nscreen\nkey soft2\nwait 3\nscreen\nkey soft2\nwait 3\nscreen\n").Split("form: ");
				Assert.StartsWith("RankForm", s[1]);
				Assert.Contains("游戏分数记录", s[1]);
				Assert.Contains("最高分详情", s[1]);
				Assert.DoesNotContain("称号", s[1]);
				Assert.Contains("称号", s[2]);
				Assert.Contains("最高金額", s[2]);
				// Four rows show at a time: moving down past them scrolls the first away.
				Assert.DoesNotContain("称号", s[3]);
				Assert.Contains("ツアー", s[3]);
				Assert.StartsWith("RankForm", s[4]);
				Assert.DoesNotContain("最高金額", s[4]);
				Assert.StartsWith("TitleForm", s[5]);
			}
		}

		[Fact]
		public void NewGameOnAnIphoneTakesTheNameFromThePanel()
		{
			// iPhone asks for the park's name in the native panel; the code registers on Android only.
			using (GameRun game = new GameRun())
			{
				string s = game.Run(Title + Row + "wait 10\ntext 太郎公园\nwait 40\nscreen\ntap 240 400\nwait 30\ntap 240 400\nwait 30\nkey soft1\nwait 10\n",
					"--platform", "iphone");
				Assert.Contains("ようこそ太郎公园さん", s);
				Assert.Contains("太郎公园", System.Text.Encoding.UTF8.GetString(game.Record(1)));
			}
		}

		[Fact]
		public void BackKeyAtTheTitleAsksAndYesEndsTheGame()
		{
			using (GameRun game = new GameRun())
			{
				string[] s = game.Run("wait 30\ntap 240 400\nwait 5\nkey back\nwait 3\nscreen\ntap 290 490\nwait 3\nscreen\n"
					+ "key back\nwait 3\ntap 110 490\nwait 3\nscreen\n").Split("form: ");
				Assert.Contains("确认\\n\\n结束游戏", s[1]);
				Assert.StartsWith("TitleForm", s[2]);
				Assert.DoesNotContain("结束游戏", s[2]);
				// 是 empties the form stack, so the host stops before the last screen.
				Assert.Equal(3, s.Length);
			}
		}
	}
}
