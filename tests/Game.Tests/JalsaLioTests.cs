using System.Reflection;
using UnityEngine;
using Xunit;

public class JalsaLioTests
{
	// The game's FWC component writes itself with ObjectToJSON and reads the inspector's json text back with JSONToMono.
	[Fact]
	public void FwcComponentSavesAndReloadsItsFields()
	{
		Engine.Reset();
		FWC saved = new GameObject().AddComponent<FWC>();
		saved.current_rounds = new RoundInformation { round = 3, end_date = "2016-05-01" };
		saved.riders.Add(new FWCRider { rider_last_name = "Low", score = 40 });
		saved.contributors.Add(new FWCContributor { username = "ace", rank = 1 });

		FWC loaded = new GameObject().AddComponent<FWC>();
		typeof(FWC).GetField("json", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loaded, JalsaLio.JSONExtension.ObjectToJSON(saved, false));
		loaded.DeserialzeJson();

		Assert.Equal(3, loaded.current_rounds.round);
		Assert.Equal("2016-05-01", loaded.current_rounds.end_date);
		Assert.Equal(40, Assert.Single(loaded.riders).score);
		Assert.Equal("ace", Assert.Single(loaded.contributors).username);
	}
}
