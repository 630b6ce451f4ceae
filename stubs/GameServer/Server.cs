// Part of the stand-in of the game's backend server (not rebuilt): dispatch of a lookup key to its
// handler, the request's fields and player, and the {"error": ...} answer of a refused request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
	// Thrown by a handler to answer {"error": message, ...extra}.
	public class Refused : Exception
	{
		public readonly Dictionary<string, object> Answer;
		public Refused(string message, Dictionary<string, object> extra = null) : base(message)
		{
			Answer = new Dictionary<string, object> { { "error", message } };
			if (extra != null) foreach (var kv in extra) Answer[kv.Key] = kv.Value;
		}
	}

	public class Req
	{
		public Dictionary<string, string> F;
		public DateTime Now;
		public string Method;
		public User Me;

		public string Str(string k, string def = "") { return F.TryGetValue(k, out var v) && v != null ? v : def; }

		public int Int(string k, int def = 0)
		{
			return int.TryParse(Str(k), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : def;
		}

		public long Long(string k, long def = 0)
		{
			return long.TryParse(Str(k), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : def;
		}

		// A field the request must carry as a number.
		public int Need(string k)
		{
			if (!int.TryParse(Str(k), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)) throw new Refused("missing or invalid " + k);
			return v;
		}
	}

	public partial class Server
	{
		readonly State S;
		readonly string Base;
		readonly Dictionary<string, Func<Req, object>> handlers = new Dictionary<string, Func<Req, object>>();
		// Keys answered without an access token (they create or find the account themselves).
		readonly HashSet<string> open = new HashSet<string> { "CreateAnonymous", "Facebook", "IapReceiptCheck" };

		public Server(State state, string baseUrl)
		{
			S = state;
			Base = baseUrl;
			AddUser();
			AddBike();
			AddEconomy();
			AddSocial();
			AddChallenge();
			AddTournament();
			AddFwc();
			AddRanks();
		}

		void On(string key, Func<Req, object> h) { handlers[key] = h; }

		// null = unknown key.
		public object Handle(string key, Dictionary<string, string> fields, string method)
		{
			if (!handlers.TryGetValue(key, out var h)) return null;
			lock (S)
			{
				var r = new Req { F = fields, Now = DateTime.UtcNow, Method = method };
				try
				{
					Settle(r.Now);
					if (!open.Contains(key)) r.Me = Authenticate(r);
					object answer = h(r);
					S.Save();
					return answer;
				}
				catch (Refused e)
				{
					return e.Answer;
				}
			}
		}

		// The player of the access token; a request without one (the GET requests send no fields)
		// is the player who last used the server.
		User Authenticate(Req r)
		{
			string token = r.Str("access_token");
			User u;
			if (token.Length > 0)
			{
				u = S.Users.FirstOrDefault(x => x.Token == token && !x.Bot);
				if (u == null) throw new Refused("invalid access token");
			}
			else
			{
				u = S.Last;
				if (u == null) throw new Refused("not signed in");
			}
			S.Last = u;
			u.LastActive = r.Now;
			S.RegenTickets(u, r.Now);
			return u;
		}

		static Dictionary<string, object> J(params object[] kv)
		{
			var d = new Dictionary<string, object>();
			for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
			return d;
		}

		static string Time(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

		// "coins"/"1" = 1, "diamonds"/"2" = 2; anything else is refused.
		static int CurrencyId(string c)
		{
			switch ((c ?? "").Trim().ToLowerInvariant())
			{
				case "1": case "coin": case "coins": return 1;
				case "2": case "diamond": case "diamonds": return 2;
				case "4": case "ticket": case "tickets": case "racetickets": case "race_tickets": return 4;
			}
			throw new Refused("unknown currency " + c);
		}

		static string CurrencyName(int id) { return id == 2 ? "Diamonds" : id == 4 ? "RaceTickets" : "Coins"; }

		// Takes amount of the currency from the player, or refuses when there is not enough.
		static void Pay(User u, int currency, int amount)
		{
			if (amount < 0) throw new Refused("invalid amount");
			if (currency == 1)
			{
				if (u.Coins < amount) throw new Refused("not enough coins");
				u.Coins -= amount;
			}
			else if (currency == 2)
			{
				if (u.Diamonds < amount) throw new Refused("not enough diamonds");
				u.Diamonds -= amount;
			}
			else if (currency == 4)
			{
				if (u.Tickets < amount) throw new Refused("not enough race tickets");
				u.Tickets -= amount;
			}
			else throw new Refused("unknown currency " + currency);
		}

		static void Give(User u, int currency, int amount)
		{
			if (currency == 1) u.Coins += amount;
			else if (currency == 2) u.Diamonds += amount;
			else if (currency == 4) u.Tickets += amount;
		}

		static int Balance(User u, int currency) { return currency == 1 ? u.Coins : currency == 2 ? u.Diamonds : u.Tickets; }

		User Other(int id)
		{
			var o = S.ById(id);
			if (o == null) throw new Refused("unknown user " + id);
			return o;
		}
	}
}
