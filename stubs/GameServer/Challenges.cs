// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// ChallengeEndpointSettings.json - friend race challenges (create, accept, reject, finish, the pending
// one) and the friends' challenge leaderboard. A bot rider answers a challenge at once with its best
// score.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void AddChallenge()
		{
			On("FriendChallengeLeaderboard", r => new[] { r.Me }.Concat(Friends(r.Me)).OrderByDescending(u => u.TrophyChallenge).ThenBy(u => u.Id)
				.Select(u => (object)J("userId", u.Id, "userName", u.Username, "profilePicture", u.ProfilePicture,
					"trophy_count_challenge", u.TrophyChallenge)).ToList());
			On("RaceChallenge", r =>
			{
				var o = Other(r.Need("opponent_user_id"));
				if (o == r.Me) throw new Refused("you can not challenge yourself");
				if (!r.Me.Friends.Contains(o.Id)) throw new Refused("you can only challenge friends");
				int circuit = r.Need("circuit_id");
				if (circuit < 1 || circuit > S.Circuits.Length) throw new Refused("unknown circuit " + circuit);
				var c = S.AddChallenge(r.Me, o, circuit, r.Need("score"));
				S.ChallengeMessage(c, r.Me.Id, o.Id, 2, "Challenge", r.Me.Username + " challenges you on " + S.Circuits[circuit - 1] + ".", r.Now);
				if (o.Bot)
				{
					c.State = "accepted";
					Finish(c, (int)o.QuickRaceBest, r.Now);
				}
				return ChallengeJson(c);
			});
			On("UserChallenges", r =>
			{
				var c = S.Challenges.FirstOrDefault(x => x.OpponentId == r.Me.Id && (x.State == "initialized" || x.State == "accepted"));
				if (c == null) throw new Refused("no pending challenge");
				return ChallengeJson(c);
			});
			On("AcceptRaceChallenge", r =>
			{
				var c = MyChallenge(r, "initialized");
				c.State = "accepted";
				S.ChallengeMessage(c, r.Me.Id, c.ChallengerId, 4, "Challenge accepted", r.Me.Username + " accepted your challenge.", r.Now);
				return ChallengeJson(c);
			});
			On("RejectRaceChallenge", r =>
			{
				var c = MyChallenge(r, "initialized");
				c.State = "rejected";
				S.ChallengeMessage(c, r.Me.Id, c.ChallengerId, 3, "Challenge rejected", r.Me.Username + " rejected your challenge.", r.Now);
				return ChallengeJson(c);
			});
			On("FinishRaceChallenge", r =>
			{
				var c = MyChallenge(r, "accepted");
				Finish(c, r.Need("score"), r.Now);
				return ChallengeJson(c);
			});
		}

		Challenge MyChallenge(Req r, string state)
		{
			int id = r.Need("challenge_id");
			var c = S.Challenges.FirstOrDefault(x => x.Id == id && x.OpponentId == r.Me.Id);
			if (c == null) throw new Refused("unknown challenge " + id);
			if (c.State != state) throw new Refused("challenge is " + c.State);
			return c;
		}

		// The higher score wins the challenge trophy; a draw goes to the challenger.
		void Finish(Challenge c, int opponentScore, DateTime now)
		{
			c.OpponentScore = opponentScore;
			c.State = "finished";
			var winner = S.ById(opponentScore > c.ChallengerScore ? c.OpponentId : c.ChallengerId);
			winner.TrophyChallenge++;
			foreach (int to in new[] { c.ChallengerId, c.OpponentId })
				S.ChallengeMessage(c, 0, to, 9, "Challenge finished", winner.Username + " won the challenge " + c.ChallengerScore + " to " + opponentScore + ".", now);
		}

		Dictionary<string, object> ChallengeJson(Challenge c)
		{
			var from = S.ById(c.ChallengerId);
			return J("challenge_id", c.Id, "challenger_user_id", c.ChallengerId, "challenger_username", from.Username,
				"challenger_score", c.ChallengerScore, "opponent_user_id", c.OpponentId, "opponent_score", c.OpponentScore,
				"circuit_id", c.CircuitId, "circuit_name", S.Circuits[c.CircuitId - 1], "state", c.State);
		}
	}
}
