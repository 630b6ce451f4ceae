// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// FwcEndpointSettings.json - the world championship: riders' standings from the points players'
// races earn for the rider of their Pro Team bike, contributors, the current round, prize claims.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void AddFwc()
		{
			On("FWC", r =>
			{
				var modes = r.Str("modes", "current_rounds,riders,contributors,season_entries").Split(',').Select(m => m.Trim()).ToList();
				var d = J();
				// The current round and the riders come with every championship answer: the screens and the ticker
				// show them whatever sections they asked for.
				d["roundInfo"] = RoundInfo(r.Now);
				d["fwcRiders"] = FwcRiders(r.Now);
				if (modes.Contains("contributors")) d["fwcContributors"] = FwcContributors(r);
				if (modes.Contains("season_entries")) d["fwcSeason"] = FwcSeason();
				return d;
			});
			On("FwcRidersLeaderboard", r => J("fwcRiders", FwcRiders(r.Now)));
			On("FwcContributorsLeaderboard", r => J("fwcContributors", FwcContributors(r)));
			On("FwcSeasonLeaderboard", r => J("fwcSeason", FwcSeason()));
			On("FwcRound", r => J("roundInfo", RoundInfo(r.Now)));
			On("FwcRiderContributors", r =>
			{
				int rider = r.Need("rider_id");
				if (!Catalogue.Rows.Any(x => x.Id == rider && x.Category == "Pro Team")) throw new Refused("unknown rider " + rider);
				return ContributorRows(S.Contributions.Where(c => c.Round == State.Round(r.Now) && c.RiderId == rider)).Take(20).ToList();
			});
			// The season prize goes to the top contributor of a rider; the round prize to the top
			// three contributors of the round before.
			On("ClaimFwcSeason", r =>
			{
				ClaimDetails(r);
				if (r.Me.FwcSeasonClaimed) throw new Refused("season prize already claimed");
				bool top = S.Contributions.GroupBy(c => c.RiderId).Any(g => g.GroupBy(c => c.UserId).OrderByDescending(u => u.Sum(c => c.Score)).First().Key == r.Me.Id);
				if (!top) throw new Refused("no season prize to claim");
				r.Me.FwcSeasonClaimed = true;
				return J("claimed", "season");
			});
			On("ClaimFwcSeasonRound", r =>
			{
				ClaimDetails(r);
				// The round before round 1 is the last round of the season.
				int round = State.Round(r.Now) == 1 ? State.MaxRound : State.Round(r.Now) - 1;
				if (r.Me.FwcRoundClaimed == round) throw new Refused("round prize already claimed");
				var top = S.Contributions.Where(c => c.Round == round).GroupBy(c => c.UserId).OrderByDescending(g => g.Sum(c => c.Score)).Take(3).Select(g => g.Key);
				if (!top.Contains(r.Me.Id)) throw new Refused("no round prize to claim");
				r.Me.FwcRoundClaimed = round;
				return J("claimed", "round", "round", round);
			});
		}

		// When a round has ended, its top three contributors get the round's prize message (type 11: text key and
		// fields 1-5 for <AAA>..<EEE>, field 5 the receipt); after the last round, each rider's top contributor
		// gets the season's (type 10: "text|receipt:<round>").
		void SettleRounds(DateTime now)
		{
			int round = S.RoundSettled;
			if (State.Round(now) == round) return;
			S.RoundSettled = State.Round(now);
			var top = S.Contributions.Where(c => c.Round == round).GroupBy(c => c.UserId).OrderByDescending(g => g.Sum(c => c.Score)).Take(3).ToList();
			for (int i = 0; i < top.Count; i++)
				S.AddMessage(0, top[i].Key, 11, "Championship round " + round + " prize", "*You finished <AAA> in round <BBB> of the <CCC> with <DDD> points!|" + Place(i + 1) + "|" + round
					+ "|~FWC|" + top[i].Sum(c => c.Score) + "|" + round, now);
			if (round == State.MaxRound)
				foreach (var g in S.Contributions.GroupBy(c => c.RiderId))
					S.AddMessage(0, (int)ContributorRows(g).First()["userId"], 10, "Championship season prize", "You are the top contributor of a rider this season!|receipt:" + round, now);
		}

		static void ClaimDetails(Req r)
		{
			if (r.Str("email").Trim().Length == 0 || r.Str("shipping_address").Trim().Length == 0)
				throw new Refused("email and shipping address are required");
		}

		Dictionary<string, object> RoundInfo(DateTime now)
		{
			var left = State.RoundEnd(now) - now;
			return J("round", State.Round(now), "maxRound", State.MaxRound, "timeLeft", (int)left.TotalDays + "d " + left.Hours + "h " + left.Minutes + "m");
		}

		List<object> FwcRiders(DateTime now)
		{
			int round = State.Round(now);
			return S.Contributions.Where(c => c.Round == round).GroupBy(c => c.RiderId).OrderByDescending(g => g.Sum(c => c.Score))
				.Select(g => (object)J("id", g.Key, "score", g.Sum(c => c.Score), "c", g.Select(c => c.UserId).Distinct().Count())).ToList();
		}

		List<object> FwcSeason()
		{
			return S.Contributions.GroupBy(c => c.RiderId).OrderByDescending(g => g.Sum(c => c.Score)).Select(g => (object)J(
				"rider", J("id", g.Key, "score", g.Sum(c => c.Score), "c", g.Select(c => c.UserId).Distinct().Count()),
				"contributor", ContributorRows(g).First())).ToList();
		}

		Dictionary<string, object> FwcContributors(Req r)
		{
			var round = S.Contributions.Where(c => c.Round == State.Round(r.Now));
			var mine = round.Where(c => c.UserId == r.Me.Id).GroupBy(c => c.RiderId).Select(g => (object)J("id", r.Me.Id, "userName", r.Me.Username,
				"profilePicture", r.Me.ProfilePicture, "score", g.Sum(c => c.Score), "userBikeId", g.First().UserBikeId, "riderId", g.Key)).ToList();
			return J("contributorList", ContributorRows(round).Take(20).ToList(), "playerContributions", mine);
		}

		// One row per player and rider, highest first.
		IEnumerable<Dictionary<string, object>> ContributorRows(IEnumerable<Contribution> cs)
		{
			return cs.GroupBy(c => (c.UserId, c.RiderId)).OrderByDescending(g => g.Sum(c => c.Score)).ThenBy(g => g.Key.UserId).Select(g =>
			{
				var u = S.ById(g.Key.UserId);
				return J("userId", u.Id, "userName", u.Username, "profilePicture", u.ProfilePicture, "score", g.Sum(c => c.Score),
					"userBikeId", g.First().UserBikeId, "riderId", g.Key.RiderId);
			});
		}

		// Season points of a rider, for the race news.
		long RiderPoints(BikeRow row) { return S.Contributions.Where(c => c.RiderId == row.Id).Sum(c => c.Score); }

		// A race score posted on a Pro Team bike earns its rider championship points.
		void Contribute(User u, UserBike bike, long score, DateTime now)
		{
			if (bike.Row.Category != "Pro Team" || score <= 0) return;
			S.Contributions.Add(new Contribution { UserId = u.Id, UserBikeId = bike.Id, RiderId = bike.BikeId, Round = State.Round(now), Score = score });
		}
	}
}
