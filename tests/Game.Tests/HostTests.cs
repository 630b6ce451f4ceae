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
			Bikes bikes = Singleton<Bikes>.Instance;
			Assert.Contains(bikes.ownedBikes, b => b.ID == bikes.equippedBike.ID);
			Assert.Contains("bikeDetails/bikeName: " + bikes.equippedBike.Name, screen);
			Assert.NotEmpty(Singleton<Tournament>.Instance.tournaments);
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

	[Fact]
	public void Relaunch_ContinuesTheSameAccount()
	{
		int id;
		using (Play play = new Play().ToHome()) id = Singleton<Player>.Instance.Id;
		using (Play play = new Play(relaunch: true).Do("wait 15", "send Open OpenHomePage", "wait 5"))
		{
			Assert.Equal(id, Singleton<Player>.Instance.Id);
			Assert.Contains("HUD/coinsLabel: 5,500", play.Screen);
			Assert.DoesNotContain("[DailyReward]", play.Screen);
		}
	}
}
