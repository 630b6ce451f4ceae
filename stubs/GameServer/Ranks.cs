// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// RanksEndpointSettings.json - division leaderboards (by global score), the score card and its unlock.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void AddRanks()
		{
			On("ScoreCardUnlock", r =>
			{
				if (r.Me.ScoreCardUnlocked) throw new Refused("score card already unlocked");
				Pay(r.Me, 2, ScoreCardPrice);
				r.Me.ScoreCardUnlocked = true;
				return J("currency_id", 2, "amount", r.Me.Diamonds, "scoreCardUnlocked", 1);
			});
			On("ScoreCard", r =>
			{
				var u = Other(r.Need("user_id"));
				var d = PlayerJson(u);
				d["division"] = u.Division;
				d["table_name"] = r.Str("table_name", "default");
				int ub = r.Int("user_bike_id");
				var bike = u.Bikes.FirstOrDefault(b => ub == 0 ? b.Equipped : b.Id == ub);
				if (bike != null) d["user_bike"] = UserBikeJson(u, bike);
				return d;
			});
			On("LeaderboardDivision", r =>
			{
				int division = r.Need("division");
				long below = r.Long("score_lt", long.MaxValue);
				int number = Math.Max(1, r.Int("number", 20));
				var rows = Division(division).Where(u => u.GlobalScore < below).Take(number);
				return J("division", division, "leaderBoard", rows.Select(u => (object)DivisionRow(u)).ToList());
			});
			On("LeaderboardPlayer", r =>
			{
				var u = Other(r.Need("user_id"));
				var all = Division(u.Division);
				int at = all.IndexOf(u);
				int ge = Math.Max(1, r.Int("number_ge", 10)), lt = Math.Max(0, r.Int("number_lt", 10));
				var rows = all.Skip(Math.Max(0, at + 1 - ge)).Take(Math.Min(ge, at + 1) + lt);
				return J("division", u.Division, "leaderBoard", rows.Select(x => (object)DivisionRow(x)).ToList());
			});
		}

		List<User> Division(int division)
		{
			return S.Users.Where(u => u.Division == division).OrderByDescending(u => u.GlobalScore).ThenBy(u => u.Id).ToList();
		}

		static Dictionary<string, object> DivisionRow(User u)
		{
			return J("userId", u.Id, "division", u.Division, "globalScore", u.GlobalScore, "userName", u.Username, "profilePicture", u.ProfilePicture);
		}
	}
}
