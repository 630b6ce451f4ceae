/*
 * Fills and animates an announcer popup whose look and message are chosen by a numeric id. The
 * hundreds part of the id picks the announcer (Dylan or one of four staff roles) and their sprite
 * and caption. The remainder picks how the pipe-separated message is formatted and translated.
 * Some of these formats also write reward receipt details into the game singleton. While the popup
 * is enabled, it listens for the two Menu update events.
 */
using UnityEngine;

public class GlobalDylanPopUp : PopupTransition, IMenuTransition 
{
	[SerializeField]
	protected	UITexture	DylanTexture;
	[SerializeField]
	protected 	UISprite	AnouncerA;
	[SerializeField]
	protected	UISprite	AnouncerB;
	[SerializeField]
	protected	UILabel		AnouncerLabel;
	[SerializeField]
	protected 	UILabel		AnnouncerLabelDesc;

	#region MonoBehaviour Methods ***********************************************
	#region Initialization
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	protected override void	OnEnable()
	{
		base.OnEnable();
		
		// Subscribed only while enabled and removed in OnDisable, so a disabled popup does not
		// react to the menu's updates.
		Menu.updateDylan += updateMessage;
        Menu.updateDylanAward += updateMessage;
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		Menu.updateDylan -= updateMessage;
        Menu.updateDylanAward -= updateMessage;
	}
	#endregion Initialization
	#endregion	MonoBehaviour Methods *******************************************


	public void TransitionIn (System.Action callback)
	{
		base.TransitionIn(callback);
		// Details are set after the base transition, using the inherited typeID.
		SetDylanPopupDetails(typeID);
		
		animatorObject.GetComponent<Animation>().Play();
	}

	public void SetDylanPopupDetails(int id)
	{
		ClearAnouncer();
		// The hundreds digit selects the announcer. For example, 307 gives 3, which is
		// ChiefEngineer.
		int highPartId = (int)(id / 100);

		// Any high part outside 2 to 5, including 0, falls back to Dylan (1).
		PopupType popUpType = (PopupType)(highPartId == 5 ? 5 : 
			                                                highPartId == 4 ? 4 : 
				                                            highPartId == 3 ? 3 : 
					                                        highPartId == 2 ? 2 : 1);

		// ClearAnouncer has already hidden every portrait, so each case re-enables only the one it
		// needs.
		switch(popUpType)
		{
			case PopupType.Dylan:
			AnnouncerLabelDesc.gameObject.SetActive(true);
			AnouncerLabel.text = "Dylan Grey";
			DylanTexture.gameObject.SetActive(true);
				break;

			case PopupType.ChiefEngineer:
			AnnouncerLabelDesc.gameObject.SetActive(false);
			AnouncerA.gameObject.SetActive(true);
			AnouncerLabel.text = Singleton<Game>.Instance.TranslateString("upgrade_chiefengineer_caption");
				break;

			case PopupType.PersonalTrainer:
			AnnouncerLabelDesc.gameObject.SetActive(false);
			AnouncerB.gameObject.SetActive(true);
			AnouncerB.spriteName = GetAnouncerSprite(popUpType);
			AnouncerLabel.text = Singleton<Game>.Instance.TranslateString("upgrade_personneltrainer_caption");
				break;

			case PopupType.Publicist:
			AnnouncerLabelDesc.gameObject.SetActive(false);
			AnouncerB.gameObject.SetActive(true);
			AnouncerB.spriteName = GetAnouncerSprite(popUpType);
			AnouncerLabel.text = Singleton<Game>.Instance.TranslateString("upgrade_publicitymanager_caption");
				break;

			case PopupType.TeamManager:
			AnnouncerLabelDesc.gameObject.SetActive(false);
			AnouncerB.gameObject.SetActive(true);
			AnouncerB.spriteName = GetAnouncerSprite(popUpType);
			AnouncerLabel.text = Singleton<Game>.Instance.TranslateString("upgrade_teammanager_caption");
				break;

			default:
				RestoreDylanTemplate();
				break;
		}

		// An empty original header gives empty text instead of translating an empty key.
		msgHeader.text = (originalMsgHeader != string.Empty) ? Singleton<Game>.Instance.TranslateString(originalMsgHeader) : string.Empty;
		// Content is formatted from the original message using the id's low part.
		msgContent.text = LocalizeString(originalMsgContent, id);
	}

		// added this function to format the message
	private string LocalizeString(string s,int id)
	{
		string[] split = s.Split(new char[]{'|'});

		// The last two digits choose the format. For example, 307 gives 7.
		int partId = (int)(id % 100);
		
		switch(partId)
		{
			case 1:
				break;
			case 2:
				break;
			case 6:
				break;
			// Tournament reward message. Fields are type, receipt, place, location key, prize, and
			// an optional location number.
			case 7:
			{
				string[] xs =s.Split(new char[]{'|'});
				string tp =xs[0];

				string place, tName, tlocation, locationNumber, detail, prize;

				if(xs.Length > 1)
				{
					place = string.Empty;
					tName = xs[2];
					tlocation = xs[3];
					locationNumber = xs.Length >= 6 ? xs[5] : string.Empty;
					// A location number that is missing, "0" or "1" adds no suffix. For example,
					// "3" turns a location "X" into "X #3".
					detail =(locationNumber == string.Empty || locationNumber == "0" || locationNumber == "1") ? string.Empty : (" #" + locationNumber);
					tlocation = Singleton<Game>.Instance.GetTranslatedText(tlocation) + detail;

					// Only physical prizes store reward details (receipt, type and message id) and
					// fill the prize placeholder. Name, email and address are cleared.
					if(tp == "tw_phys")
					{
						Singleton<Game>.Instance.TournamentRewardInfo.name = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.email = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.address = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.receipt = xs[1];
						Singleton<Game>.Instance.TournamentRewardInfo.type = tp;
						Singleton<Game>.Instance.TournamentRewardInfo.messageId = id.ToString();

						place = Singleton<Game>.Instance.TranslateString(tp);
						prize = xs[4];
						prize = Singleton<Game>.Instance.GetTranslatedText(prize);
						s =(place.Replace("<PLACE>", tName).Replace("<TOURNNAME>", tlocation).Replace("<PRIZENAME>", prize));
					}
					else
					{
						place = Singleton<Game>.Instance.TranslateString(tp);
						s =(place.Replace("<PLACE>", tName).Replace("<TOURNNAME>", tlocation));
					}
				}
			}
			break;

			case 8:
				break;
			case 9:
				break;
			
			// The season reward text stays untranslated as the first part. The receipt is the
			// value after ':' in the first comma-separated entry of part two. For example,
			// "k:v,k2:w" gives "v".
			case 10: //FWC Season reward
			{
				string[] parts =s.Split(new char[]{'|'});
				s = parts[0];

				string[] pair;
				string receipt;

				if(parts.Length > 1)
				{
					//the detail is contained in the string
					pair =parts[1].Split(new char[]{','});
					pair =pair[0].Split(new char[]{':'});
					receipt =pair[1];

					Singleton<Game>.Instance.FWCRewardInfo.email = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.address = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.receipt = receipt;
					Singleton<Game>.Instance.FWCRewardInfo.type = "FWCSeason";
				}
			}
			break;
			
			// Same parsing as the season reward, stored with the round type instead.
			case 11: //FWC Round reward
			{
				string[] parts = s.Split(new char[]{'|'});
				s = parts[0];

				string[] pair;
				string receipt;
				
				if(parts.Length > 1)
				{

					pair = parts[1].Split(new char[]{','});
					pair = pair[0].Split(new char[]{':'});
					receipt = pair[1];

					Singleton<Game>.Instance.FWCRewardInfo.email = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.address = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.receipt = receipt;
					Singleton<Game>.Instance.FWCRewardInfo.type = "FWCRound";
				}
			}
			break;

			// Translates the first part as a key and fills <AAA> and <BBB> from the next two
			// parts.
			case 15:
			{
				string[] res = s.Split(new char[]{'|'});

				string tempString1;
				
				if(res.Length > 1)
				{
					tempString1 = Singleton<Game>.Instance.TranslateString(res[0]);
					s = tempString1.Replace("<AAA>", res[1]).Replace("<BBB>", res[2]);
				}
			}
			break;

			case 16:
			{
				string[] rs = s.Split(new char[]{'|'});

				string tempString2;
				
				if(rs.Length > 1)
				{
					tempString2 = Singleton<Game>.Instance.TranslateString(rs[0]);
					s = tempString2.Replace("<AAA>", rs[1]);
				}
			}
			break;
			
			// The sale message always uses the fixed key. Product and time are translated, but the
			// item id is inserted as it is.
			case 17:
			{
				string[] ss = s.Split(new char[]{'|'});
				
				string tempString3, translatedProduct, itemId, translatedTime;
				
				if(ss.Length > 1)
				{
					tempString3 = Singleton<Game>.Instance.TranslateString("riders_on_sale");
					translatedProduct = Singleton<Game>.Instance.TranslateString(ss[0]);
					itemId = ss[1];
					translatedTime = Singleton<Game>.Instance.TranslateString(ss[2]);
					s = tempString3.Replace("<AAA>", translatedProduct).Replace("<BBB>", itemId).Replace("<CCC>", translatedTime);
				}
			}
			break;
			// Generic format: the first part is a translation key, and each later part fills the
			// placeholders in order. For example, "key|~item|5" puts the translation of "item"
			// into <AAA> and "5" into <BBB>.
			default:
			{
					string[] split1 = s.Split(new char[]{'|'});
					if (split1.Length > 0)
					{
						string translatedString;
						translatedString = Singleton<Game>.Instance.TranslateString(split1[0]);
						string[] replacementStrings = new string[]{"<AAA>", "<BBB>", "<CCC>", "<DDD>", "<EEE>", "<FFF>"};
						for (int i_param = 1; i_param < split1.Length; i_param++)
						{
							string parameter = split1[i_param];
							// A leading '~' marks a parameter to translate. A lone "~" is too
							// short and is inserted literally.
							if (split1[i_param].Length > 1 && split1[i_param][0] == '~')
							{
								parameter = Singleton<Game>.Instance.TranslateString(split1[i_param].Substring(1));
							}
							translatedString = translatedString.Replace(replacementStrings[i_param -1], parameter);
						}

						s = translatedString;	
					}
				
			}
			break;
		}
		return s;
	}

	/// <summary>
	/// Only the three staff roles that use AnouncerB reach this method. Every type other than
	/// trainer and publicist maps to the team manager sprite.
	/// </summary>
	private string GetAnouncerSprite(PopupType type)
	{
		return type == PopupType.PersonalTrainer ? "personal-trainer" : type == PopupType.Publicist ? "publicist" : "team-manager";
	}

	/// <summary>
	/// Hides all three portraits before one is chosen.
	/// </summary>
	private void ClearAnouncer()
	{
		DylanTexture.gameObject.SetActive(false);
		AnouncerA.gameObject.SetActive(false);
		AnouncerB.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores the Dylan look, showing his portrait and description and hiding the staff sprites.
	/// </summary>
	private void RestoreDylanTemplate()
	{
		AnnouncerLabelDesc.gameObject.SetActive(true);
		DylanTexture.gameObject.SetActive(true);

		AnouncerA.gameObject.SetActive(false);
		AnouncerB.gameObject.SetActive(false);

		AnouncerLabel.text = "Dylan Grey";
	}

	/// <summary>
	/// The values match the hundreds digit of the popup id.
	/// </summary>
	private enum PopupType
	{
		Dylan = 1,
		TeamManager = 2,
		ChiefEngineer = 3,
		Publicist = 4,
		PersonalTrainer = 5
	}
}
