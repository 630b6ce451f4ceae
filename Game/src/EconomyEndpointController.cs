/*
 * Wraps the game's economy server calls: daily question, daily login reward, hourly reward,
 * sponsor, store, bonus goal, currency update and in-app purchase receipt requests. Each public
 * method edits the endpoint's post fields where needed and sends a GET or POST through WwwHandler
 * with TimedCallback attached. It parses the reply into a dictionary and, on success, writes the
 * results into the Player, Bikes, Store, Game or SocialFeats singletons before invoking the
 * caller's callback. A reply counts as a failure when the transport reports an error or when the
 * parsed JSON has an "error" key. Purchases take two steps: SetInsecurePurchase stores the
 * currency and amount, which PostIapReceiptCheck then packs, hashes and encrypts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;



public class EconomyEndpointController : IxraLiaEndpointController
{
	/// <summary>
	/// Currency id and amount of the pending purchase. Both stay 0 until SetInsecurePurchase is
	/// called, and PostIapReceiptCheck reads them.
	/// </summary>
	private int InsecureCurrency = 0;
	private int InsecureAmount = 0;

	/// <summary>
	/// Header name sent only with the receipt check request, paired with headerValue.
	/// </summary>
	private string headerKey = "x-authorisation-token";
	/// <summary>
	/// Read from EnvironmentVariables on each access, so a changed value takes effect on the next
	/// receipt check.
	/// </summary>
	private string headerValue
	{
		get{
			
				return EnvironmentVariables.authBaseToken;
		}
	}

	/// <summary>
	/// Base URL passed to GetUrl only for the receipt check; the other endpoints call GetUrl with
	/// the key alone.
	/// </summary>
	private string tournamentUrl
	{
		get{
			return EnvironmentVariables.tournBaseUrl;
		}
	}

	/// <summary>
	/// Subscribes to two events so that later changes reach the stored post fields without each
	/// method passing them. Each new access token is written into the "access_token" field of the
	/// fourteen endpoints listed; IapReceiptCheck is not among them and carries the header instead.
	/// A new equipped bike id is written into the two sponsor endpoints, so sponsor calls use
	/// whichever bike was equipped last.
	/// </summary>
	private void Awake()
	{
		Player.OnUpdateAccessToken += delegate(string accessToken) {
			EditEndpointFieldValue("DailyQuestionCheck", "access_token", accessToken);
			EditEndpointFieldValue("DailyQuestion", "access_token", accessToken);
			EditEndpointFieldValue("DailyQuestionAward", "access_token", accessToken);
			EditEndpointFieldValue("DailyLoginRewardAward", "access_token", accessToken);
			EditEndpointFieldValue("DailyLoginRewardList", "access_token", accessToken);
			EditEndpointFieldValue("HourlyRewardCheck", "access_token", accessToken);
			EditEndpointFieldValue("HourlyReward", "access_token", accessToken);
			EditEndpointFieldValue("SponsorsList", "access_token", accessToken);
			EditEndpointFieldValue("CollectSponsorPayment", "access_token", accessToken);
			EditEndpointFieldValue("AttachSponsor", "access_token", accessToken);
			EditEndpointFieldValue("StoreDiamonds", "access_token", accessToken);
			EditEndpointFieldValue("StoreCoins", "access_token", accessToken);
			EditEndpointFieldValue("BonusGoalList", "access_token", accessToken);
			EditEndpointFieldValue("CurrencyUpdate", "access_token", accessToken);
		};
		Bikes.updateEquippedBikeId += delegate(int value) {
			// value + string.Empty turns the int into its decimal text; for example, 7 becomes
			// "7".
			EditEndpointFieldValue("CollectSponsorPayment", "user_bike_id", value + string.Empty);
			EditEndpointFieldValue("AttachSponsor", "user_bike_id", value + string.Empty);
		};
	}

	/// <summary>
	/// Succeeds only when is_available converts to 1. A reply with an "error" key, any other
	/// is_available value, or a transport error all go to failedCallback; for example,
	/// {"is_available":0} calls failedCallback.
	/// </summary>
	public void DailyQuestionCheck(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("DailyQuestionCheck"), endpointSettings.GetPostFields("DailyQuestionCheck"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{
						if(Convert.ToInt32(dict["is_available"]) == 1) {
							if(callback != null) { callback(); }
						}
						else
						{
							if(failedCallback != null){ failedCallback(); }
						}
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void GenerateDailyQuestion(Action callback = null, Action failedCallback = null)
	{ 
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("DailyQuestion"), endpointSettings.GetPostFields("DailyQuestion"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{
						// The list is replaced, not appended to, so after each successful call
						// dailyQuestions holds exactly the one question built from this reply.
						Singleton<Player>.Instance.dailyQuestions = new List<QuestionTemplate>();
						Singleton<Player>.Instance.dailyQuestions.Add(new QuestionTemplate(dict));
						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void GetDailyQuestionAward(int questionId, int answerId, Action<string, string> callback = null, Action<string, string> failedCallback = null)
	{
		// The question and answer ids are set before GetPostFields reads the fields, so each call
		// sends its own pair.
		EditEndpointFieldValue("DailyQuestionAward", "question_id", questionId);
		EditEndpointFieldValue("DailyQuestionAward", "answer_id", answerId);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("DailyQuestionAward"), endpointSettings.GetPostFields("DailyQuestionAward"),
			delegate(object obj, bool isError) {
				// Logs every raw reply at error level before parsing, whatever the outcome.
				Debug.LogError("GetDailyQuestionAward " +  obj.ToString());
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						// When the server rejects the claim and includes timing data, both times
						// are forwarded. Otherwise the caller receives two empty strings; the
						// transport-error branch below follows the same rule.
						if(failedCallback != null){ 
							if(dict.ContainsKey("current_datetime"))
							{
								failedCallback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); 
							}
							else
							{
								failedCallback(string.Empty,string.Empty);	
							}
						}
					}
					else
					{
						// Here the balance comes nested under user_resource, unlike the flat reply
						// that GetDailyRewardAward reads.
						var user_resource = dict["user_resource"] as Dictionary<string, object>;;
						// The returned amount replaces the balance rather than adding to it: with
						// 200 coins and {"currency_id":1,"amount":250}, the player ends at 250.
						// Other currency ids leave both balances unchanged but still call
						// callback.
						switch (Convert.ToInt32(user_resource["currency_id"]))
						{
						case 1:
							Singleton<Player>.Instance.PlayerCoins = Convert.ToInt32(user_resource["amount"]);
							break;

						case 2:
							Singleton<Player>.Instance.PlayerDiamond = Convert.ToInt32(user_resource["amount"]);
							break;
						}
						if(callback != null) { callback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); }
					}
				}
				else if(failedCallback != null){ 
					if(dict.ContainsKey("current_datetime"))
					{
						failedCallback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); 
					}
					else
					{
						failedCallback(string.Empty,string.Empty);	
					}	
				}
			},
			TimedCallback
		);
	}

	public void GetDailyRewardAward(int rewardId, Action<string, string> callback = null, Action<string, string> failedCallback = null)
	{
		// The reward id is set before the fields are read, so each call claims the reward it was
		// given.
		EditEndpointFieldValue("DailyLoginRewardAward", "daily_login_reward_id", rewardId);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("DailyLoginRewardAward"), endpointSettings.GetPostFields("DailyLoginRewardAward"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ 
							if(dict.ContainsKey("current_datetime"))
							{
								failedCallback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); 
							}
							else
							{
								failedCallback(string.Empty,string.Empty);	
							}
						}
					}
					else 
					{
						// This reply is flat: currency_id and amount sit at the top level, and the
						// amount overwrites the matching balance.
						switch (Convert.ToInt32(dict["currency_id"]))
						{
						case 1:
							Singleton<Player>.Instance.PlayerCoins = Convert.ToInt32(dict["amount"]);
							break;

						case 2:
							Singleton<Player>.Instance.PlayerDiamond = Convert.ToInt32(dict["amount"]);
							break;
						}
						if(callback != null) { callback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); }
					}
				}
				else if(failedCallback != null){ 
					if(dict.ContainsKey("currentDatetime"))
					{
						failedCallback(dict["currentDatetime"].ToString(),dict["next_datetime"].ToString()); 
					}
					else
					{
						failedCallback(string.Empty,string.Empty);	
					}	
				}
			},
			TimedCallback
		);
	}

	public void GenerateLoginRewardList(Action callback = null, Action failedCallback = null)
	{
		// Sent as a GET with only the URL. The reply is parsed twice: once as a dictionary to
		// check for "error", and once as a list of reward entries.
		WwwHandler.GetRequest<string>(endpointSettings.GetUrl("DailyLoginRewardList"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{
						// The new list replaces Player.dailyRewardList whole, so an empty array
						// leaves an empty list.
						List<DailyReward> dailyRewardList = new List<DailyReward>();
						List<object> scores = WwwHandler.ConvertJsonToList(obj);

						foreach (Dictionary<string, object> node in scores)
						{
							dailyRewardList.Add(new DailyReward(node));
						}

						Singleton<Player>.Instance.dailyRewardList = dailyRewardList;
					
						if(callback != null) { callback(); }
					}	
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void CheckHourlyReward(Action<string> callback = null, Action<string> failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("HourlyRewardCheck"), endpointSettings.GetPostFields("HourlyRewardCheck"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					// The success path and the transport-error path both pass the reply's "error"
					// value as text, so the caller decides availability from that value; no
					// balance changes.
					if(callback != null){ callback(dict["error"].ToString()); }
				}
				else if(failedCallback != null)
				{
					if(failedCallback != null){ failedCallback(dict["error"].ToString()); }
				}
			},
			TimedCallback
		);
	}

	public void GetHourlyReward(Action<string, string> callback = null, Action<string, string> failedCallback = null)
	{ 
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("HourlyReward"), endpointSettings.GetPostFields("HourlyReward"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ 
							if(dict.ContainsKey("current_datetime"))
							{
								failedCallback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); 
							}
							else
							{
								failedCallback(string.Empty,string.Empty);	
							}
						}
					}
					else
					{
						// Only coins are touched here, and the returned amount overwrites the
						// balance instead of adding to it.
						Singleton<Player>.Instance.PlayerCoins = Convert.ToInt32(dict["amount"]); 

						if(callback != null) { callback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); }
					}	
				}
				else if(failedCallback != null)
				{
					if(dict.ContainsKey("current_datetime"))
					{
						failedCallback(dict["current_datetime"].ToString(),dict["next_datetime"].ToString()); 
					}
					else
					{
						failedCallback(string.Empty,string.Empty);	
					}
				}
			},
			TimedCallback
		);
	}

	public void GetSponsors(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("SponsorsList"), endpointSettings.GetPostFields("SponsorsList"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{	
						List<object> jsonObjects = WwwHandler.ConvertJsonToList(obj);
						List<SponsorInfo> sponsorInfoList = new List<SponsorInfo>();
						foreach (object jsonObject in jsonObjects)
						{
							var jsonDictionary = jsonObject as Dictionary<string, object>;
							SponsorInfo newSponsor = new SponsorInfo(jsonDictionary);
							sponsorInfoList.Add( newSponsor );
						}

						// Sorts ascending by sortOrder. List.Sort is not stable, so sponsors with
						// equal sortOrder may come out in any order.
						sponsorInfoList.Sort(delegate(SponsorInfo x, SponsorInfo y) {return x.sortOrder.CompareTo(y.sortOrder);});
						// A copy of the sorted list is stored, so later changes to the local list
						// do not reach Bikes.
						Singleton<Bikes>.Instance.sponsors = new List<SponsorInfo>(sponsorInfoList);
						
						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void CollectSponsorPayment(int goalid, Action callback = null, Action failedCallback = null)
	{
		// goalid is sent as the sponsor_id field, together with the current language id as text.
		EditEndpointFieldValue("CollectSponsorPayment", "sponsor_id", goalid + string.Empty);
		EditEndpointFieldValue("CollectSponsorPayment", "language_id", Singleton<Game>.Instance.LanguageID + string.Empty);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("CollectSponsorPayment"), endpointSettings.GetPostFields("CollectSponsorPayment"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else 
					{
						int currencyId = Convert.ToInt32(dict["currency_id"]);

						switch (currencyId)
						{
						case 1:
							// Unlike the other reward replies, this amount is added to the
							// balance: with 200 coins and {"currency_id":1,"amount":50}, the
							// player ends at 250.
							Singleton<Player>.Instance.PlayerCoins += Convert.ToInt32(dict["amount"]);
							break;
						case 2:
							Singleton<Player>.Instance.PlayerDiamond += Convert.ToInt32(dict["amount"]);
							break;
						}



						// Cleared first, so SponsorCollectProperties holds only the latest
						// collection, which the caller can read inside callback. Fields missing
						// from the reply keep the defaults of sponsorCollect.
						Singleton<Game>.Instance.SponsorCollectProperties.Clear();

						Game.sponsorCollect prop = new Game.sponsorCollect();
						if (dict.ContainsKey("amount"))
						{
							prop.amount = Convert.ToInt32(dict["amount"]);
						}
						if (dict.ContainsKey("currency_id"))
						{
							prop.currencyId = dict["currency_id"].ToString();
						}
						Singleton<Game>.Instance.SponsorCollectProperties.Add(prop);

						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void AttachSponsor(Action callback = null, Action failedCallback = null)
	{
		// The selected sponsor id is read at call time, so selectedSponsor must be set before
		// calling. The bike id comes from the Awake subscription.
		EditEndpointFieldValue("AttachSponsor", "sponsor_id", Singleton<Bikes>.Instance.selectedSponsor.id + string.Empty);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("AttachSponsor"), endpointSettings.GetPostFields("AttachSponsor"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{
						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void GetStoreItems(int id, Action callback = null, Action failedCallback = null)
	{
		// id 1 selects the diamond list and id 2 the coin list. The chosen list is emptied before
		// the request, so it stays empty if the request fails. Any other id leaves url empty,
		// clears nothing and adds no items.
		string url = string.Empty;
		switch (id)
		{
		case 1:
			url = "StoreDiamonds";
			Singleton<Store>.Instance.diamondItems.Clear();
			break;
		case 2:
			url = "StoreCoins";
			Singleton<Store>.Instance.coinItems.Clear();
			break;
		}
		WwwHandler.GetRequest<string>(endpointSettings.GetUrl(url),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{
						List<object> jsonObjects = WwwHandler.ConvertJsonToList(obj);

						foreach (object jsonObject in jsonObjects)
						{
							var jsonDictionary = jsonObject as Dictionary<string, object>;
							ItemInfo item = new ItemInfo();
							item.name = jsonDictionary["name"].ToString();
							// Cost is parsed as a float and made positive; for example, "-4.99"
							// becomes 4.99.
							item.cost = Mathf.Abs(float.Parse(jsonDictionary["cost"].ToString()));
							item.amount = Convert.ToInt32(jsonDictionary["value"]);
							// percent_more_free is kept as text, not converted to a number.
							item.addRate = jsonDictionary["percent_more_free"].ToString();
							switch (id)
							{
							case 1:
								Singleton<Store>.Instance.diamondItems.Add(item);
								break;
							case 2:
								Singleton<Store>.Instance.coinItems.Add(item);
								break;
							}
						}

						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void GetBonusGoalList(Action callback = null, Action failedCallback = null)
	{
		WwwHandler.PostRequest<string>("bonusgoallist", endpointSettings.GetUrl("BonusGoalList"), endpointSettings.GetPostFields("BonusGoalList"),
			delegate(object obj, bool isError) { 
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else
					{	
						// Items are appended to bonusGoalList without clearing it first, so each
						// successful call adds the whole list again.
						List<object> jsonObjects = WwwHandler.ConvertJsonToList(obj);

						foreach (object jsonObject in jsonObjects)
						{
							var jsonDictionary = jsonObject as Dictionary<string, object>;
							BonusGoalList item = new BonusGoalList();
							item.id = Convert.ToInt32(jsonDictionary["id"]);
							item.name = jsonDictionary["name"].ToString();
							item.description = jsonDictionary["description"].ToString();
							item.rewardAmount = Convert.ToInt32(jsonDictionary["amount"]);
							item.rewardCurrency = jsonDictionary["currency"].ToString();

							// custom_attribute holds the goal type and target separated by '|',
							// with empty parts dropped. For example, "laps|12" gives goalType
							// "laps" and goalTarget 12.
							string[] goalNames = GameUtils.SplitString(jsonDictionary["custom_attribute"].ToString(), '|', StringSplitOptions.RemoveEmptyEntries);
							item.goalType = goalNames[0];
							item.goalTarget = Convert.ToInt32(goalNames[1]);
							Singleton<Player>.Instance.bonusGoalList.Add(item);
						}

						// A new goal is generated only after every item has been added, and the
						// generated goal is then loaded, in that order.
						Singleton<Player>.Instance.GenerateNewGoal();
						Singleton<Player>.Instance.LoadGeneratedGoal();

						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	public void CurrencyAmountUpdate(int currencyId, int amount, string operation, Action callback = null, Action failedCallback = null)
	{	EditEndpointFieldValue("CurrencyUpdate", "currency_id", currencyId);
		EditEndpointFieldValue("CurrencyUpdate", "amount", amount);
		EditEndpointFieldValue("CurrencyUpdate", "operation", operation);

		// For coins and diamonds, a positive "add" or a negative "deduct" returns without a
		// request and without calling either callback. For example, ("add", 10) is stopped, while
		// ("deduct", 10) and ("add", -10) are sent. Other currency ids skip this check.
		if(currencyId == 1 || currencyId == 2) //coins and diamond.
		{
			if((operation == "add" && amount >0) || 
			   (operation == "deduct" && amount < 0))
			{
				Debug.Log("********** error you are attempting to send currency to the server... don't!");
				return;
			}
		}

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("CurrencyUpdate"), endpointSettings.GetPostFields("CurrencyUpdate"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				if(!isError)
				{
					if(dict.ContainsKey("error"))
					{
						if(failedCallback != null){ failedCallback(); }
					}
					else 
					{
						// The server's amount overwrites the balance, and currency 4 maps to race
						// tickets. Ids other than 1, 2 and 4 change nothing.
						int op = Convert.ToInt32(dict["currency_id"]);

						switch (op) {
						case 1:
							Singleton<Player> .Instance.PlayerCoins = Convert.ToInt32 (dict ["amount"]);
							break;
						case 2:
							Singleton<Player> .Instance.PlayerDiamond = Convert.ToInt32 (dict ["amount"]);
							break;
						case 4:
							Singleton<Player> .Instance.PlayerRaceTickets = Convert.ToInt32 (dict ["amount"]);
							break;
						}
						
						if(callback != null) { callback(); }
					}
				}
				else if(failedCallback != null){ failedCallback(); }
			},
			TimedCallback
		);
	}

	/// <summary>
	/// Must be called before PostIapReceiptCheck; otherwise the previously stored values, or 0 and
	/// 0, are sent.
	/// </summary>
	public void SetInsecurePurchase(int insecureCurrency, int insecureAmount){
		InsecureCurrency = insecureCurrency;
		InsecureAmount = insecureAmount;
	}
		

	/// <summary>
	/// Packs the receipt, player id, stored currency and amount, and device text into a JSON array,
	/// then takes the MD5 of that JSON. It wraps [md5, json] as a second JSON array and
	/// AES-encrypts that string. SendEncodedIap then sends the encrypted string together with the
	/// plain values.
	/// </summary>
	public void PostIapReceiptCheck(string receiptCode, Action callback = null, Action<Dictionary<string, object>> failedCallback = null)
	{
	
		string deviceString = string.Empty;

		deviceString = "android";

		string [] sales = new string []{
			receiptCode, Singleton<Player>.Instance.Id.ToString(), InsecureCurrency.ToString(), InsecureAmount.ToString(), deviceString
		};

		var data = Json.Serialize(sales).ToString ();
		var md5 = SecurePrefs.Md5 (data);

		string [] hashData = new string[]{md5, data};

		var dataString = Json.Serialize(hashData).ToString();
		var dataEncrypt = AesEncryptionWrapper.AES_encrypt(dataString);

		SendEncodedIap (dataEncrypt, receiptCode, InsecureCurrency, InsecureAmount, callback, failedCallback);
	}

	/// <summary>
	/// Posts to the receipt check endpoint under tournamentUrl with the authorisation header. The
	/// plain values go as separate fields alongside the encrypted data.
	/// </summary>
	public void SendEncodedIap(string dataToSend, string receiptCode, int insecCurrency, int insecAmount, Action callback = null, Action<Dictionary<string, object>> failedCallback = null)
	{
		string deviceString = string.Empty;

		deviceString = "android";

		EditEndpointFieldValue("IapReceiptCheck", "receiptData", receiptCode);
		EditEndpointFieldValue("IapReceiptCheck", "userId", Singleton<Player>.Instance.Id);
		EditEndpointFieldValue("IapReceiptCheck", "currencyId", insecCurrency);
		EditEndpointFieldValue("IapReceiptCheck", "amount", insecAmount);
		EditEndpointFieldValue("IapReceiptCheck", "device", deviceString );
		EditEndpointFieldValue("IapReceiptCheck", "data", dataToSend);

		Dictionary<string, string> headerDictionary = new Dictionary<string, string>();
		headerDictionary.Add (headerKey, headerValue);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl("IapReceiptCheck", tournamentUrl), endpointSettings.GetPostFields("IapReceiptCheck"),
			delegate(object obj, bool isError) {
				Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
				// resendIAP holds exactly the arguments needed to call SendEncodedIap again, so
				// failedCallback can resend the same purchase.
				Dictionary<string, object> resendIAP = new Dictionary<string, object> ();
				resendIAP.Add("dataToSend", dataToSend);
				resendIAP.Add("receiptCode", receiptCode);
				resendIAP.Add("insecCurrency", insecCurrency);
				resendIAP.Add("insecAmount", insecAmount);

				if (!isError) {
					if (dict.ContainsKey ("error")) {
						// A server error without a "retry" key calls neither callback. With one,
						// retry is true only when its value converts to 1.
						if (dict.ContainsKey ("retry")) {
							if (failedCallback != null) {
								resendIAP.Add ("retry", Convert.ToInt32 (dict ["retry"]) == 1);
								failedCallback (resendIAP);
							}
						}
					} else {
						// A reply without currency_id still succeeds and leaves balances
						// unchanged. When currency_id is present, amount overwrites the coins or
						// diamonds.
						if (dict.ContainsKey ("currency_id")) {
							switch (Convert.ToInt32 (dict ["currency_id"])) {
							case 1:
								Singleton<Player> .Instance.PlayerCoins = Convert.ToInt32 (dict ["amount"]);
								break;
							case 2:
								Singleton<Player> .Instance.PlayerDiamond = Convert.ToInt32 (dict ["amount"]);
								break;
							}
						}

						// Inbox messages are populated before callback runs.
						if (dict.ContainsKey("userMessage"))
						{
							Singleton<SocialFeats>.Instance.PopulateInboxMessages (dict["userMessage"] as Dictionary<string, object>);
						}
						if (callback != null) {
							callback ();
						}
					}
				} else if (failedCallback != null)
				{
					// Transport errors always mark the purchase as retryable.
					resendIAP.Add ("retry", true);
					failedCallback(resendIAP);
				}
			},
			TimedCallback
			, headerDictionary
		);
	}
}
