using System.Collections.Generic;
using JalsaLio;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class JalsaLioTests
{
	public class Round { public int round; public string end_date; }
	public class Rider { public string rider_last_name; public int score; }

	// Shaped like the game's FWC component, which saves itself with ObjectToJSON and reloads with JSONToMono.
	public class Season : MonoBehaviour
	{
		public Round current_rounds = null;
		public List<Rider> riders = new List<Rider>();
		public Dictionary<string, Rider> byName = new Dictionary<string, Rider>();
		[SerializeField]
		private string json;
	}

	public class Item { public int hp; public string name; public long big; public double ratio; public Item child; public int Auto { get; set; } }
	public class Marked { [JSONableField] public int kept; public int dropped; }
	public class Holder { public Item[] items; public Item[] none; public List<Item> list = new List<Item>(); public Dictionary<string, Item> map = new Dictionary<string, Item>(); public List<int> ints; public Dictionary<string, string> tags; }
	public class BaseThing { public int baseField = 1; }
	public class Derived : BaseThing { public int own = 2; }

	[Fact]
	public void ComponentSavesAndReloadsItsFields()
	{
		Engine.Reset();
		var saved = new GameObject().AddComponent<Season>();
		saved.current_rounds = new Round { round = 3, end_date = "2016-05-01" };
		saved.riders.Add(new Rider { rider_last_name = "Low", score = 40 });
		saved.byName["top"] = new Rider { rider_last_name = "High", score = 90 };

		string json = JSONExtension.ObjectToJSON(saved, false);
		var loaded = new GameObject().AddComponent<Season>();
		JSONExtension.JSONToMono(json, loaded);

		Assert.Equal(3, loaded.current_rounds.round);
		Assert.Equal("2016-05-01", loaded.current_rounds.end_date);
		Assert.Equal("Low", Assert.Single(loaded.riders).rider_last_name);
		Assert.Equal(90, loaded.byName["top"].score);
	}

	[Fact]
	public void ObjectToJSONKeepsOnlyTheFieldsItIsToldTo()
	{
		// The exclusion list is split on ',' without trimming: " name" does not exclude name.
		var item = JObject.Parse(new Item { hp = 5, name = "n", big = 7, ratio = 0.5, Auto = 1 }.ObjectToJSON("hp, name"));
		Assert.Null(item["hp"]);
		Assert.Equal("n", (string)item["name"]);
		// long and double are not among the written scalars; auto-property backing fields are skipped.
		Assert.Null(item["big"]);
		Assert.Null(item["ratio"]);
		Assert.Equal(2, item.Count);
		Assert.Equal(JTokenType.Null, item["child"].Type);

		var marked = JObject.Parse(new Marked { kept = 1, dropped = 2 }.ObjectToJSON(true));
		Assert.Equal(1, (int)marked["kept"]);
		Assert.Null(marked["dropped"]);

		// Fields of base classes are left out.
		var derived = JObject.Parse(new Derived().ObjectToJSON());
		Assert.Null(derived["baseField"]);
		Assert.Equal(2, (int)derived["own"]);
	}

	[Fact]
	public void CollectionsAreWrittenAsArraysAndObjects()
	{
		var holder = new Holder { items = new[] { new Item { hp = 1 }, null }, ints = new List<int> { 4, 5 } };
		holder.list.Add(new Item { hp = 2 });
		holder.map["a"] = new Item { hp = 3 };
		var json = JObject.Parse(holder.ObjectToJSON());

		Assert.Equal(1, (int)json["items"][0]["hp"]);
		Assert.Equal(JTokenType.Null, json["items"][1].Type);
		Assert.Empty((JArray)json["none"]);
		Assert.Equal(2, (int)json["list"][0]["hp"]);
		Assert.Equal(3, (int)json["map"]["a"]["hp"]);
		Assert.Equal(new[] { 4, 5 }, json["ints"].ToObject<int[]>());
		Assert.Equal(JTokenType.Null, json["tags"].Type);

		Assert.Equal(2, JArray.Parse(new List<Item> { new Item(), new Item() }.ArrayToJSON()).Count);
		Assert.Equal(6, (int)JObject.Parse(new Dictionary<string, Item> { { "k", new Item { hp = 6 } } }.ArrayToJSON())["k"]["hp"]);
		Assert.Null(new Item().ArrayToJSON());
	}

	[Fact]
	public void ReadingBackFollowsTheStatedRules()
	{
		Engine.Reset();
		var season = new GameObject().AddComponent<Season>();
		season.riders.Add(new Rider { rider_last_name = "Kept" });
		// A list is appended to, a null object value still gives a fresh instance.
		JSONExtension.JSONToMono("{\"riders\":[{\"score\":7}],\"current_rounds\":null}", season);
		Assert.Equal(2, season.riders.Count);
		Assert.Equal(7, season.riders[1].score);
		Assert.NotNull(season.current_rounds);
		// A root that is not an object changes nothing.
		JSONExtension.JSONToMono("[1]", season);
		Assert.Equal(2, season.riders.Count);

		var items = "[{\"hp\":1},{},5]".JSONListToObjects<Item>();
		Assert.Equal(3, items.Length);
		Assert.Equal(1, items[0].hp);
		Assert.Null(items[1]);
		Assert.Null(items[2]);
		Assert.Null("[]".JSONListToObjects<Item>());
		Assert.Empty("{\"rows\":[]}".JSONListToObjects<Item>("rows"));

		var holder = "{\"items\":[{\"hp\":2}],\"map\":{\"b\":{\"hp\":3}},\"ints\":[1,2]}".JSONToObject<Holder>();
		Assert.Equal(2, holder.items[0].hp);
		Assert.Equal(3, holder.map["b"].hp);
		Assert.Equal(new List<int> { 1, 2 }, holder.ints);
	}
}
