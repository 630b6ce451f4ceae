using System.Collections.Generic;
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
		// Loaded twice: the second load replaces the lists rather than adding to them.
		for (int i = 0; i < 2; i++)
		{
			typeof(FWC).GetField("json", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loaded, JalsaLio.JSONExtension.ObjectToJSON(saved, false));
			loaded.DeserialzeJson();
		}

		Assert.Equal(3, loaded.current_rounds.round);
		Assert.Equal("2016-05-01", loaded.current_rounds.end_date);
		Assert.Equal(40, Assert.Single(loaded.riders).score);
		Assert.Equal("ace", Assert.Single(loaded.contributors).username);
	}

	class Holder
	{
		public Dictionary<string, int> counts = null;
		public List<FWCRider> riders = null;
		public FWCRider[] podium = null;
	}

	// Collections the constructor leaves null, a dictionary of numbers, a JSON null array, and the exclusion list of ArrayToJSON.
	[Fact]
	public void JsonExtensionFillsAndWritesCollectionFields()
	{
		Holder read = JalsaLio.JSONExtension.JSONToObject<Holder>("{\"counts\":{\"laps\":3},\"riders\":[{\"score\":5}],\"podium\":null}");
		Assert.Equal(3, read.counts["laps"]);
		Assert.Equal(5, Assert.Single(read.riders).score);
		Assert.Null(read.podium);

		Assert.Contains("\"riders\":[]", JalsaLio.JSONExtension.ObjectToJSON(new Holder(), false));
		string array = JalsaLio.JSONExtension.ArrayToJSON(new[] { new FWCRider { rider_last_name = "Low", score = 1 } }, "score");
		Assert.Contains("Low", array);
		Assert.DoesNotContain("score", array);
	}
}
