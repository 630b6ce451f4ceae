using Xunit;
using Xunit.Abstractions;

public class TournamentFwcTests
{
	readonly ITestOutputHelper output;
	public TournamentFwcTests(ITestOutputHelper output) { this.output = output; }

	[Fact]
	public void Debug()
	{
		using (Play play = new Play().ToHome())
		{
			output.WriteLine("count " + Singleton<Tournament>.Instance.tournaments.Count + " tourn " + Singleton<Game>.Instance.isTournament);
			Singleton<Endpoints>.Instance.PostTournamentList(() => output.WriteLine("ok " + Singleton<Tournament>.Instance.tournaments.Count), () => output.WriteLine("failed"));
			play.Do("wait 2");
			output.WriteLine("init " + Singleton<Game>.Instance.hasInitialized);
			play.Do("send Open OpenTournamentSelect", "send Close OpenHomePage", "wait 3");
			output.WriteLine(play.Screen);
		}
	}
}
