using System;
using System.IO;
using System.Linq;
using Xunit;
using appli.resource;

namespace Appli.Tests
{
	public class SupportJobTests
	{
		private const string NewGame = "wait 200\ntap 240 400\nwait 20\ntap 240 340\nwait 20\n";

		// Desktop: a new game in slot 2, its welcome talk, the soft key's save.
		private const string SaveInSlotTwo = "wait 30\ntap 240 400\nwait 5\ntap 240 345\nwait 3\nkey right\ntap 240 326\nwait 13\n"
			+ "tap 240 400\nwait 5\ntap 240 400\nwait 5\nkey soft1\nwait 10\n";
		// Android: # held while the refused registration's error is answered opens SpForm.
		private const string ToSpForm = "wait 60\nhold #\ntap 240 512\nwait 5\nrelease #\nwait 20\n";
		// the platform dialog's buttons
		private const string DialogYes = "tap 150 510\nwait 3\n";
		private const string DialogNo = "tap 326 510\nwait 3\n";
		private const string DialogOk = "tap 240 512\nwait 3\n";

		// GameForm pushes DebugForm on the pad's debug key (KEY_0); select on a row runs it.
		[Fact]
		public void DebugForm_RowsAddAndTakeMoneyAndAddFans()
		{
			using (GameRun game = new GameRun())
			{
				// The two selects first close the new game's talk window under the debug form.
				string s = game.Run(NewGame + "key 0\nwait 20\nkey select\nkey select\nwait 20\nscreen\n"
					+ "key down\nkey down\nkey down\nkey select\nwait 5\nscreen\n"
					+ "key down\nkey down\nkey down\nkey down\nkey down\nkey down\nkey down\nkey down\nkey select\nwait 5\nscreen\n"
					+ "key up\nkey up\nkey up\nkey up\nkey up\nkey up\nkey up\nkey up\nkey up\nkey select\nwait 10\nscreen\n");
				string[] screens = s.Split("form: ");
				Assert.StartsWith("DebugForm", screens[1]);
				long money = long.Parse(System.Text.RegularExpressions.Regex.Match(screens[1], "260,124 (\\d+)金").Groups[1].Value);
				Assert.Contains("260,124 " + (money + 10000) + "金", screens[2]);
				Assert.Contains("260,348 " + (money + 9000) + "金", screens[3]);
				Assert.Contains("ファン層が200人追加されました", screens[4]);
			}
		}

		// load(dir) takes sprites and textures from Sprites/dir only, controllers from Animations/dir.
		[Fact]
		public void ResourceManager_LoadsOneFolder()
		{
			string res = Path.Combine(AppContext.BaseDirectory, "Resources");
			string dir = "j4_" + Guid.NewGuid().ToString("N");
			byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
			string[] made = { Path.Combine(res, "Sprites", dir), Path.Combine(res, "Sprites", dir + "_other"), Path.Combine(res, "Animations", dir) };
			foreach (string d in made) Directory.CreateDirectory(d);
			File.WriteAllBytes(Path.Combine(made[0], "a.png"), png);
			File.WriteAllBytes(Path.Combine(made[0], "b.png"), png);
			File.WriteAllBytes(Path.Combine(made[1], "c.png"), png);
			UnityEngine.GameObject go = new UnityEngine.GameObject("rm");
			try
			{
				ResourceManager rm = go.AddComponent<ResourceManager>();
				rm.load(dir);
				// The stand-in makes no sprites, only textures.
				Assert.Empty(rm.spr);
				Assert.Equal(2, rm.tex.Length);
				Assert.Empty(rm.ani);
			}
			finally
			{
				UnityEngine.Object.Destroy(go);
				foreach (string d in made) Directory.Delete(d, true);
			}
		}

		// On Android the first boots register; the stand-in refuses, the boot shows the platform
		// error dialog with the server's answer, and answering it ends the game.
		[Fact]
		public void Server_RegistrationRefused_BootEndsAtErrorDialog()
		{
			StubServer.StubServer server = new StubServer.StubServer();
			server.Start(0);
			try
			{
				using (GameRun game = new GameRun())
				{
					game.Environment["HTTP_PROXY"] = "http://127.0.0.1:" + server.Port;
					string s = game.Run("wait 60\nscreen\ntap 240 512\nwait 5\nscreen\n", "--platform", "android");
					Assert.Contains("form: BootForm", s);
					Assert.Contains("box 48,240 错误\\n\\n403 Forbidden", s);
					// The game ended on the answer: the second screen was never printed.
					Assert.Single(s.Split("form: "), p => p.Length > 0);
				}
			}
			finally
			{
				server.Stop();
			}
		}

		// A pinch zooms the map (FieldMapManager scale 100 -> 200; MyCamera's Unity camera draws
		// nothing), so a tap off centre lands on a nearer cell; a drag hides the cursor's cell name.
		// Saving writes the system save, with MyCamera's fps figures, to record 0.
		[Fact]
		public void Camera_PinchZoomsMapDragHidesCursor_SaveKeepsFps()
		{
			using (GameRun game = new GameRun())
			{
				string s = game.Run(NewGame + "key select\nkey select\nwait 20\npinch 240 400 100 300\nwait 3\n"
					+ "tap 240 300\nwait 3\ntap 240 300\nwait 3\nscreen\ndrag 240 400 440 200\nscreen\n"
					+ "key soft2\nwait 5\nkey down\nkey down\nkey down\nkey down\nkey select\nwait 5\nkey select\nwait 10\nscreen\n");
				string[] screens = s.Split("form: ");
				// Unzoomed the same taps land on 草原3.
				Assert.Contains("210,70 草原2", screens[1]);
				Assert.DoesNotContain("210,70", screens[2]);
				Assert.Contains("タップするとタイトルに戻ります", screens[3]);
				mySystem.util.Property sys = new mySystem.util.Property();
				sys.load(game.Record(AppData.RSSYS_SYSSAVE));
				// The boot saved the defaults 0, 999, 0; the game paces itself at 20 frames a second.
				int max = sys.ints[AppData.SYSSAVEI_FPS_MAX], min = sys.ints[AppData.SYSSAVEI_FPS_MIN];
				Assert.InRange(min, 1, max);
				Assert.InRange(max, min, 25);
				Assert.InRange(sys.ints[AppData.SYSSAVEI_FPS_AVE], 1, 25);
			}
		}

		// SpForm sends slot 2 (its 是 answered on the platform dialog) as "save", '0', the appli type,
		// the slot index, then the record with its length; in DEBUG its inquiry code gets it back
		// into slot 1, and an unknown code is refused (NG -200).
		[Fact]
		public void SpForm_SendsASaveAndGetsItBackByItsInquiryCode()
		{
			StubServer.StubServer server = new StubServer.StubServer();
			server.Start(0);
			try
			{
				using (GameRun game = new GameRun())
				{
					game.Run(SaveInSlotTwo);
					byte[] rec = game.Record(2);
					game.Environment["HTTP_PROXY"] = "http://127.0.0.1:" + server.Port;
					string s = game.Run(ToSpForm + "key down\nkey down\nkey down\nkey select\nwait 5\nscreen\n" + DialogYes + "wait 40\nscreen\n", "--platform", "android");
					Assert.Contains("发送询问数据\\n不会发送个人情报", s);
					// The sending ended the game: the second screen was never printed.
					Assert.Equal(2, s.Split("form: ").Length);
					byte[] head = { (byte)'s', (byte)'a', (byte)'v', (byte)'e', 48, (byte)mySystem.common.Config.APPLITYPE_ANDROID, 1,
						(byte)(rec.Length >> 24), (byte)(rec.Length >> 16), (byte)(rec.Length >> 8), (byte)rec.Length };
					Assert.Equal(head.Concat(rec), server.GetUpload(server.LastSaveDate, "save"));
					Assert.Contains("save2", System.Text.Encoding.UTF8.GetString(server.GetUpload(server.LastSaveDate, "info")));

					Assert.NotEqual(rec, game.Record(1));
					s = game.Run(ToSpForm + "key up\nkey select\nwait 5\n" + DialogNo + "text nosuchcode\nwait 20\nscreen\n"
						+ DialogOk + "key select\nwait 5\n" + DialogNo + "text " + server.LastSaveDate + "\nwait 30\nscreen\n", "--platform", "android");
					Assert.Contains("失败\\n\\n不存在对应的数据。", s);
					Assert.Equal(2, s.Split("form: ").Length);
					Assert.Equal(rec, game.Record(1));
				}
			}
			finally
			{
				server.Stop();
			}
		}
	}
}
