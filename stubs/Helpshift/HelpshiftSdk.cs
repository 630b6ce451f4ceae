// Stand-in for Helpshift.HelpshiftSdk, the support service's Unity SDK. Shows nothing: it logs
// each request the game makes (install, login, FAQs, conversation, rate-the-app alert, pushes).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		static HelpshiftSdk instance;

		public static HelpshiftSdk getInstance()
		{
			if (instance == null)
				instance = new HelpshiftSdk();
			return instance;
		}

		internal static void Log(string message)
		{
			Console.WriteLine("[Helpshift stand-in] " + message);
		}

		public void install()
		{
			Log("install");
		}

		public void login(HelpshiftUser user)
		{
			Log("login " + user);
		}

		public void logout()
		{
			Log("logout");
		}

		/// <summary>
		/// Only logs the config; Helpshift shows its FAQ screen.
		/// </summary>
		public void showFAQs(Dictionary<string, object> configMap)
		{
			Log("showFAQs " + JsonConvert.SerializeObject(configMap));
		}

		public void showFAQSection(string sectionPublishId, Dictionary<string, object> configMap)
		{
			Log("showFAQSection " + sectionPublishId + " " + JsonConvert.SerializeObject(configMap));
		}

		public void showSingleFAQ(string questionPublishId, Dictionary<string, object> configMap)
		{
			Log("showSingleFAQ " + questionPublishId + " " + JsonConvert.SerializeObject(configMap));
		}

		/// <summary>
		/// Only logs the config here; the Helpshift SDK opens a support conversation screen.
		/// </summary>
		public void showConversation(Dictionary<string, object> configMap)
		{
			Log("showConversation " + JsonConvert.SerializeObject(configMap));
		}

		public void showAlertToRateAppWithURL(string url)
		{
			Log("showAlertToRateAppWithURL " + url);
		}

		public void handlePushNotification(Dictionary<string, object> notification)
		{
			Log("handlePushNotification " + JsonConvert.SerializeObject(notification));
		}
	}
}
