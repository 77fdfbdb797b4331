using Xunit;

namespace Appli.Tests
{
	public class StartTests
	{
		[Fact]
		public void BootLoadsEveryArchiveAndReachesTheTitle()
		{
			using (GameRun game = new GameRun())
			{
				string screen = game.Run("wait 200\nscreen\n");
				Assert.Contains("form: TitleForm", screen);
				Assert.Contains("开始", screen);
				// The boot counted itself in the system save.
				Assert.True(game.Record(0).Length > 0);
			}
		}
	}
}
