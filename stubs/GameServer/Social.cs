// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// SocialEndpointSettings.json - Facebook sign-in, friends (secret code, follow, favourite, remove, info),
// the weekly friends ranking, the inbox, and the race news standings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void AddSocial()
		{
			On("Facebook", r =>
			{
				string fb = r.Str("facebook_id");
				if (fb.Length == 0) throw new Refused("missing facebook_id");
				var u = S.Users.FirstOrDefault(x => !x.Bot && x.FacebookId == fb)
					?? S.Users.FirstOrDefault(x => !x.Bot && x.Guid == r.Str("guid") && r.Str("guid").Length > 0);
				if (u == null)
				{
					u = S.NewUser(r.Str("guid", "fb-" + fb), r.Now);
					S.Welcome(u, r.Now);
				}
				u.FacebookId = fb;
				u.FirstName = r.Str("first_name");
				u.LastName = r.Str("last_name");
				if (r.Str("username").Length > 0) u.Username = r.Str("username");
				if (r.Str("email").Length > 0) u.Email = r.Str("email");
				if (r.Str("profile_image_url").Length > 0) u.ProfilePicture = r.Str("profile_image_url");
				u.LoginCount++;
				S.Last = u;
				return J("access_token", u.Token, "id", u.Id, "username", u.Username);
			});
			On("FacebookFriends", r =>
			{
				var ids = r.Str("fb_ids").Split(',', StringSplitOptions.RemoveEmptyEntries);
				int added = 0;
				foreach (var o in S.Users.Where(x => x.FacebookId.Length > 0 && ids.Contains(x.FacebookId) && x != r.Me))
					if (MakeFriends(r.Me, o)) added++;
				return J("added", added);
			});
			On("FriendsRanking", r =>
			{
				var week = WeekEnd(r.Now);
				var rows = new[] { r.Me }.Concat(Friends(r.Me)).Select(u => (object)RankRow(u)).ToList();
				return J("friends", rows, "currentDateTime", Time(r.Now), "endDate", Time(week));
			});
			On("ListMessage", r =>
			{
				var inbox = S.Inbox(r.Me.Id);
				int per = Math.Max(1, r.Int("per_page", 10)), page = Math.Max(1, r.Int("page", 1));
				return J("unreadMessageCount", inbox.Count(m => !m.Read && !m.Popup),
					"data", inbox.Where(m => !m.Popup).Skip((page - 1) * per).Take(per).Select(m => (object)MessageJson(m, r.Now)).ToList(),
					"unreadPopUpMessages", inbox.Where(m => m.Popup && !m.Read).Select(m => (object)J("type_id", m.TypeId, "id", m.Id,
						"subject", m.Subject, "message", m.Text, "from_user_id", m.FromUserId)).ToList());
			});
			On("DeleteMessage", r =>
			{
				var m = MyMessage(r);
				S.Messages.Remove(m);
				return J("deleted", m.Id);
			});
			On("MessageMarkRead", r =>
			{
				var m = MyMessage(r);
				m.Read = true;
				return J("id", m.Id, "is_read", 1);
			});
			On("SendMessage", r =>
			{
				var to = Other(r.Need("receiver_user_id"));
				string text = r.Str("message");
				if (text.Trim().Length == 0) throw new Refused("empty message");
				int type = r.Int("type_id");
				var m = S.AddMessage(r.Me.Id, to.Id, type <= 0 ? 1 : type, "Message from " + r.Me.Username, text, r.Now);
				return J("id", m.Id);
			});
			On("FriendSecretInvite", r =>
			{
				string code = r.Str("secret").Trim();
				var o = S.Users.FirstOrDefault(x => string.Equals(x.Secret, code, StringComparison.OrdinalIgnoreCase));
				if (o == null) throw new Refused("unknown secret code");
				if (o == r.Me) throw new Refused("that is your own secret code");
				if (!MakeFriends(r.Me, o)) throw new Refused("already friends");
				return J("friend_user_id", o.Id, "username", o.Username);
			});
			On("FollowPlayer", r =>
			{
				var o = Other(r.Need("followee"));
				if (o == r.Me) throw new Refused("you can not follow yourself");
				r.Me.Follows.Add(o.Id);
				MakeFriends(r.Me, o);
				return J("followee", o.Id);
			});
			On("UserFriendList", r => Friends(r.Me).Select(o => (object)FriendJson(o, r.Me, r.Now, "name")).ToList());
			On("ChallengeFriendList", r => Friends(r.Me).Select(o => (object)FriendJson(o, r.Me, r.Now, "username")).ToList());
			On("FavoriteFriendToggle", r =>
			{
				var o = MyFriend(r);
				if (!r.Me.Favorites.Remove(o.Id)) r.Me.Favorites.Add(o.Id);
				return J("friend_user_id", o.Id, "is_favorite", r.Me.Favorites.Contains(o.Id) ? 1 : 0);
			});
			On("RemoveFriend", r =>
			{
				var o = MyFriend(r);
				r.Me.Friends.Remove(o.Id);
				r.Me.Favorites.Remove(o.Id);
				o.Friends.Remove(r.Me.Id);
				o.Favorites.Remove(r.Me.Id);
				return J("friend_user_id", o.Id);
			});
			On("FriendInfo", r => PlayerJson(Other(r.Need("friend_user_id"))));
			On("TournamentFriendInfo", r =>
			{
				var o = Other(r.Need("friend_user_id"));
				var t = TournamentById(r.Need("tournament_id"));
				var d = PlayerJson(o);
				d["tournament_score"] = t.Entries.TryGetValue(o.Id, out var e) ? e.Score : 0;
				return d;
			});
			On("NewsRounds", r => Standings(false));
			On("NewsSeason", r => Standings(true));
		}

		IEnumerable<User> Friends(User u) { return u.Friends.Select(S.ById).Where(x => x != null).OrderBy(x => x.Id); }

		static bool MakeFriends(User a, User b)
		{
			if (a.Friends.Contains(b.Id)) return false;
			a.Friends.Add(b.Id);
			b.Friends.Add(a.Id);
			return true;
		}

		User MyFriend(Req r)
		{
			int id = r.Need("friend_user_id");
			if (!r.Me.Friends.Contains(id)) throw new Refused("not a friend");
			return S.ById(id);
		}

		Message MyMessage(Req r)
		{
			int id = r.Need("message_id");
			var m = S.Messages.FirstOrDefault(x => x.Id == id && x.ToUserId == r.Me.Id);
			if (m == null) throw new Refused("unknown message " + id);
			return m;
		}

		// The weekly friends ranking ends next Monday 00:00 UTC.
		static DateTime WeekEnd(DateTime now)
		{
			int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			return now.Date.AddDays(days == 0 ? 7 : days);
		}

		static string Ago(DateTime then, DateTime now)
		{
			var d = now - then;
			if (d.TotalMinutes < 1) return "just now";
			if (d.TotalHours < 1) return (int)d.TotalMinutes + " minutes ago";
			if (d.TotalDays < 1) return (int)d.TotalHours + " hours ago";
			return (int)d.TotalDays + " days ago";
		}

		Dictionary<string, object> Social(User u)
		{
			if (u.FacebookId.Length == 0) return J();
			return J("facebook", J("facebook_id", u.FacebookId, "facebook_username", u.Username, "facebook_first_name", u.FirstName,
				"facebook_last_name", u.LastName, "facebook_email", u.Email, "facebook_profile_image_url", u.ProfilePicture));
		}

		Dictionary<string, object> FriendJson(User o, User me, DateTime now, string nameKey)
		{
			return J("id", o.Id, nameKey, o.Username, "is_favorite", me.Favorites.Contains(o.Id) ? 1 : 0, "level", o.Level,
				"recent_activity", Ago(o.LastActive, now), "profile_picture", o.ProfilePicture, "social", Social(o));
		}

		Dictionary<string, object> MessageJson(Message m, DateTime now)
		{
			var from = S.ById(m.FromUserId);
			var d = J("id", m.Id, "sender_user_id", m.FromUserId, "subject", m.Subject, "message", m.Text,
				"sender_username", from == null ? "Race Control" : from.Username, "sender_profile_picture", from == null ? "" : from.ProfilePicture,
				"elapse_time", Ago(m.Sent, now), "is_read", m.Read ? 1 : 0, "state", MessageState(m), "message_type_id", m.TypeId,
				"challenge_id", m.ChallengeId);
			if (from != null) d["social"] = Social(from);
			return d;
		}

		// A challenge message shows the state of its challenge (only an "initialized" one can be accepted or rejected).
		string MessageState(Message m)
		{
			var c = m.ChallengeId > 0 ? S.Challenges.FirstOrDefault(x => x.Id == m.ChallengeId) : null;
			return c != null ? c.State : m.State;
		}

		static readonly string[] RankStatKeys = { "speed", "acceleration", "handling", "personalTrainer", "generalManager", "headMechanic", "publicist" };

		// One row of a ranking: the player's equipped bike, its stat levels and the player's best score.
		Dictionary<string, object> RankRow(User u)
		{
			var b = u.Equipped ?? u.Bikes[0];
			var d = J("id", b.Id, "bikeId", b.BikeId, "userId", u.Id, "userName", u.Username, "userProfilePicture", u.ProfilePicture,
				"level", u.Level, "xp", u.Xp, "score", u.QuickRaceBest, "trophy_count_challenge", u.TrophyChallenge,
				"trophy_count_gold", u.TrophyGold, "trophy_count_silver", u.TrophySilver, "trophy_count_bronze", u.TrophyBronze);
			for (int s = 0; s < RankStatKeys.Length; s++) d[RankStatKeys[s]] = b.Levels[s];
			return d;
		}

		Dictionary<string, object> PlayerJson(User u)
		{
			return J("id", u.Id, "username", u.Username, "profile_picture", u.ProfilePicture, "current_level", u.Level, "level", u.Level,
				"xp", u.Xp, "nextXp", State.XpForLevel(u.Level + 1), "base", State.XpForLevel(u.Level),
				"trophy_count_challenge", u.TrophyChallenge, "trophy_count_gold", u.TrophyGold, "trophy_count_silver", u.TrophySilver,
				"trophy_count_bronze", u.TrophyBronze, "division", u.Division, "score", u.GlobalScore,
				"quick_race", J("score", u.QuickRaceBest), "secret", u.Secret);
		}

		// Race news: riders of each class ranked by their world championship points; the round
		// standings give the gap to the leader, the season standings the points.
		List<object> Standings(bool season)
		{
			var groups = new List<object>();
			var tabs = new[] { ("Pro Team", "ixralia"), ("Team", "moto2"), ("Open", "moto3") };
			var group = new List<object>();
			foreach (var (category, tab) in tabs)
			{
				var riders = Catalogue.Rows.Where(x => x.Category == category).OrderByDescending(RiderPoints).ThenBy(x => x.Number).ToList();
				for (int i = 0; i < riders.Count; i++)
				{
					var x = riders[i];
					var row = J("rank", i + 1, "tab", tab, "bike_rider", J("name", x.FirstName + " " + x.LastName, "team", x.Team,
						"number", x.Number, "country", x.Country, "abbr", x.Abbr));
					if (season) row["points"] = RiderPoints(x);
					else row["time_gap"] = i == 0 ? "0.000" : "+" + ((RiderPoints(riders[0]) - RiderPoints(x)) / 100.0).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
					group.Add(row);
				}
			}
			groups.Add(group);
			return groups;
		}
	}
}
