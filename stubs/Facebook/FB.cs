// Stand-in for Facebook.Unity.FB, the sign-in service's Unity SDK. Nothing leaves the machine:
// Init always succeeds, login signs in a fixed local user, graph queries about that user and
// their friends are answered here in the JSON shapes the game parses, and app requests are
// reported as sent. The sign-in is kept under Application.persistentDataPath, so Init of a later launch
// finds it as the SDK does. Every call is logged to the console.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Facebook.Unity
{
	public static class FB
	{
		class Person
		{
			public string Id, First, Last, Email;
			public Person(string id, string first, string last, string email)
			{
				Id = id; First = first; Last = last; Email = email;
			}
		}

		static readonly Person me = new Person("100001", "Local", "Rider", "local.rider@example.com");
		// Friends who play the game (what "friends" lists) and friends who could be invited.
		static readonly Person[] friends = { new Person("100002", "Sam", "Local", null) };
		static readonly Person[] invitable = { new Person("100003", "Alex", "Local", null), new Person("100004", "Kim", "Local", null) };
		static int requestCount;
		static string SessionFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "FacebookSession.json"); } }

		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// Here IsLoggedIn only checks that a token exists. The SDK also requires the token's
		/// expiration time to be in the future.
		/// </summary>
		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		static void Log(string message)
		{
			Console.WriteLine("[FB stand-in] " + message);
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			Log("Init");
			IsInitialized = true;
			if (File.Exists(SessionFile))
				AccessToken.CurrentAccessToken = new AccessToken("local-access-token-" + me.Id, JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(SessionFile)));
			if (onInitComplete != null)
				onInitComplete();
		}

		/// <summary>
		/// This only writes to the console, while the SDK logs an app activation event.
		/// </summary>
		public static void ActivateApp()
		{
			Log("ActivateApp");
		}

		/// <summary>
		/// Every asked permission is granted at once, with no login dialog and no way to decline or
		/// cancel, unlike the SDK.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			var granted = new List<string>(permissions ?? new[] { "public_profile" });
			Log("LogInWithReadPermissions " + string.Join(",", granted));
			AccessToken.CurrentAccessToken = new AccessToken("local-access-token-" + me.Id, granted);
			File.WriteAllText(SessionFile, JsonConvert.SerializeObject(granted));
			string raw = JsonConvert.SerializeObject(new Dictionary<string, object> {
				{ "access_token", AccessToken.CurrentAccessToken.TokenString },
				{ "user_id", me.Id },
				{ "granted_permissions", string.Join(",", granted) },
				{ "callback_id", "1" }
			});
			if (callback != null)
				callback(new Result(raw, null));
		}

		public static void LogOut()
		{
			Log("LogOut");
			AccessToken.CurrentAccessToken = null;
			File.Delete(SessionFile);
		}

		/// <summary>
		/// Only a GET of "me" is answered, built from the query's fields= parameter. Any other path
		/// or method gives an error result, whereas the SDK sends any request on to the Graph API.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Log("API " + method + " " + query + (formData != null ? " " + JsonConvert.SerializeObject(formData) : string.Empty));
			Result result;
			string path = query.TrimStart('/');
			int q = path.IndexOf('?');
			string fields = null;
			if (q >= 0) {
				foreach (string pair in path.Substring(q + 1).Split('&')) {
					if (pair.StartsWith("fields="))
						fields = Uri.UnescapeDataString(pair.Substring(7));
				}
				path = path.Substring(0, q);
			}
			if (!IsLoggedIn) {
				result = Error("An active access token must be used to query information about the current user.");
			} else if (path != "me" || method != HttpMethod.GET) {
				result = Error("Unsupported " + method + " request to " + path);
			} else {
				result = new Result(JsonConvert.SerializeObject(Describe(me, fields ?? "id,name", true)), null);
			}
			if (callback != null)
				callback(result);
		}

		/// <summary>
		/// Only message and to are used. Filters, excludeIds, maxRecipients, data and title are
		/// ignored, and no request dialog is shown, unlike the SDK.
		/// </summary>
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			SendRequest(message, to, callback);
		}

		/// <summary>
		/// The actionType and objectId are ignored as well, and the request is reported as sent
		/// without a dialog.
		/// </summary>
		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			SendRequest(message, to, callback);
		}

		static void SendRequest(string message, IEnumerable<string> to, FacebookDelegate<IAppRequestResult> callback)
		{
			var ids = new List<string>(to ?? new string[0]);
			Log("AppRequest \"" + message + "\" to [" + string.Join(",", ids) + "]");
			requestCount++;
			string raw = JsonConvert.SerializeObject(new Dictionary<string, object> {
				{ "request", "local-request-" + requestCount },
				{ "to", ids }
			});
			if (callback != null)
				callback(new Result(raw, null));
		}

		static Result Error(string message)
		{
			Log("API error: " + message);
			var error = new Dictionary<string, object> { { "message", message }, { "type", "OAuthException" } };
			return new Result(JsonConvert.SerializeObject(new Dictionary<string, object> { { "error", error } }), message);
		}

		/// <summary>
		/// The requested fields of one person. A field spec is a comma list like
		/// "id,picture.width(90).height(56),invitable_friends.fields(name).limit(10)".
		/// Unknown fields are left out.
		/// </summary>
		static Dictionary<string, object> Describe(Person person, string fieldSpec, bool isMe)
		{
			var result = new Dictionary<string, object>();
			foreach (string part in SplitTop(fieldSpec, ',')) {
				List<string> pieces = SplitTop(part.Trim(), '.');
				var mods = new Dictionary<string, string>();
				for (int i = 1; i < pieces.Count; i++) {
					int open = pieces[i].IndexOf('(');
					if (open < 0)
						mods[pieces[i]] = string.Empty;
					else
						mods[pieces[i].Substring(0, open)] = pieces[i].Substring(open + 1, pieces[i].Length - open - 2);
				}
				string name = pieces[0];
				switch (name) {
				case "id": result[name] = person.Id; break;
				case "name": result[name] = person.First + " " + person.Last; break;
				case "first_name": result[name] = person.First; break;
				case "last_name": result[name] = person.Last; break;
				case "email":
					if (person.Email != null)
						result[name] = person.Email;
					break;
				case "picture":
					int width = mods.ContainsKey("width") ? int.Parse(mods["width"]) : 50;
					int height = mods.ContainsKey("height") ? int.Parse(mods["height"]) : 50;
					result[name] = new Dictionary<string, object> { { "data", new Dictionary<string, object> {
						{ "height", height }, { "width", width }, { "is_silhouette", false },
						{ "url", PictureUrl(person, width, height) } } } };
					break;
				case "friends":
				case "invitable_friends":
					if (!isMe)
						break;
					Person[] people = name == "friends" ? friends : invitable;
					int limit = mods.ContainsKey("limit") ? int.Parse(mods["limit"]) : people.Length;
					var list = new List<object>();
					for (int i = 0; i < people.Length && i < limit; i++)
						list.Add(Describe(people[i], mods.ContainsKey("fields") ? "id," + mods["fields"] : "id,name", false));
					var edge = new Dictionary<string, object> { { "data", list } };
					if (name == "friends")
						edge["summary"] = new Dictionary<string, object> { { "total_count", people.Length } };
					else
						edge["paging"] = new Dictionary<string, object> { { "cursors", new Dictionary<string, object> { { "before", "0" }, { "after", list.Count.ToString() } } } };
					result[name] = edge;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Pictures are asked of the local game server (GAME_BASE_URL, default 127.0.0.1:8080),
		/// never of an outside address.
		/// </summary>
		static string PictureUrl(Person person, int width, int height)
		{
			string baseUrl = Environment.GetEnvironmentVariable("GAME_BASE_URL");
			if (string.IsNullOrEmpty(baseUrl))
				baseUrl = "http://127.0.0.1:8080";
			return baseUrl.TrimEnd('/') + "/picture/" + person.Id + "?width=" + width + "&height=" + height;
		}

		static List<string> SplitTop(string text, char separator)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i < text.Length; i++) {
				if (text[i] == '(') depth++;
				else if (text[i] == ')') depth--;
				else if (text[i] == separator && depth == 0) {
					parts.Add(text.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(text.Substring(start));
			return parts;
		}
	}
}
