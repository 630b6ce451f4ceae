// Stand-in for Helpshift.Campaigns.HelpshiftCampaigns (support service's Unity SDK): keeps the user
// properties the game adds in a dictionary, logs ShowInbox, and has no unread messages.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Helpshift.Campaigns
{
	public class HelpshiftCampaigns
	{
		static HelpshiftCampaigns instance;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public static HelpshiftCampaigns getInstance()
		{
			if (instance == null)
				instance = new HelpshiftCampaigns();
			return instance;
		}

		/// <summary>Returns the keys that were stored.</summary>
		public string[] AddProperties(Dictionary<string, object> properties)
		{
			var keys = new List<string>();
			if (properties != null) {
				foreach (var pair in properties) {
					this.properties[pair.Key] = pair.Value;
					keys.Add(pair.Key);
				}
			}
			HelpshiftSdk.Log("AddProperties " + string.Join(",", keys));
			return keys.ToArray();
		}

		public bool AddProperty(string key, string value)
		{
			return Add(key, value);
		}

		public bool AddProperty(string key, int value)
		{
			return Add(key, value);
		}

		public bool AddProperty(string key, bool value)
		{
			return Add(key, value);
		}

		public bool AddProperty(string key, DateTime value)
		{
			return Add(key, value);
		}

		bool Add(string key, object value)
		{
			HelpshiftSdk.Log("AddProperty " + key + "=" + value);
			properties[key] = value;
			return true;
		}

		/// <summary>
		/// Only logs the config here; the Helpshift SDK opens the campaigns inbox screen.
		/// </summary>
		public void ShowInbox(Dictionary<string, object> configMap)
		{
			HelpshiftSdk.Log("ShowInbox " + JsonConvert.SerializeObject(configMap));
		}

		/// <summary>
		/// Always 0 in this stub, whereas Helpshift returns the number of unread campaign messages.
		/// </summary>
		public int GetCountOfUnreadMessages()
		{
			return 0;
		}
	}
}
