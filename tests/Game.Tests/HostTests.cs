using Xunit;

public class HostTests
{
	[Fact]
	public void StartUp_ReachesTheHomeScreen_WithTheServersPlayer()
	{
		using (Play play = new Play().ToHome())
		{
			string screen = play.Screen;
			Assert.Contains("[HomePage]", screen);
			Assert.Contains("HUD/coinsLabel: 5,500", screen);
			Assert.Contains("HUD/diamondLabel: 50", screen);
			Assert.Contains("HUD/levelLabel: 1", screen);
			Assert.Contains("Player" + Singleton<Player>.Instance.Id, screen);
		}
	}

	[Fact]
	public void StartUp_WithoutTheServer_ShowsTheConnectivityError()
	{
		using (Play play = new Play(false).Do("wait 3"))
		{
			Assert.Contains("[ErrorPopup]", play.Screen);
			Assert.DoesNotContain("[InitialLoad]", play.Screen);
		}
	}
}
