/*
 * Fills an inbox detail panel from the message stored in SocialFeats.inboxMessage each time the
 * object is enabled. SetDetails first hides every button and optional panel, then picks a layout
 * from the last two digits of the message type. It parses the pipe-separated message body for that
 * type, fills labels, loads a circuit picture, and writes challenge or reward details into Game
 * singletons. It finishes by resetting the scroll view, reporting unread messages as read, and
 * setting the sender picture. The reward sender methods later use the stored messageType to pick
 * which panel to open or close.
 */
using System.Collections;
using UnityEngine;

public class InboxMessageView : MonoBehaviour
{
    //Default
    [SerializeField] Texture2D defaultPic;
    [SerializeField] UILabel username = null;                                        //Message username
    [SerializeField] UILabel messageLabel = null;                                     //Message Label
    [SerializeField] UILabel dateLabel = null;                                        //Date Label
    [SerializeField] UILabel writeLabel = null;
    [SerializeField] UILabel messageChallengeLabel = null;
    
    [SerializeField] UITexture profilePicture = null;                                       //Message picture

    [SerializeField] GameObject ReplyButton = null;
    [SerializeField] GameObject DeleteButton = null;
    [SerializeField] GameObject NormalButton = null;
    [SerializeField] GameObject RejectAcceptButton = null;
    [SerializeField] GameObject NormalRewardButton = null;

    [SerializeField] UILabel UpperLabel = null;
	[SerializeField] UILabel FromToLabel = null;

    public UIScrollView scrollview = null;
    public UIInput writeInput = null;

    /// <summary>
    /// Holds the full type from the last SetDetails. The switch uses only this value modulo 100,
    /// while OpenSendReplyReward and CloseSendReplyReward compare the whole value.
    /// </summary>
    [SerializeField] InboxMessageType messageType = InboxMessageType.Normal;


    [SerializeField] GameObject readObj = null;
    [SerializeField] GameObject readChallengeObj = null;
    [SerializeField] GameObject circuitObj = null;
    [SerializeField] UITexture circuitTexture = null;
    [SerializeField] UILabel circuitName = null;
	[SerializeField] UILabel circuitCountry = null;
    [SerializeField] GameObject circuitLoader = null;

    [SerializeField] UILabel rewardTitleLabel = null;        
    [SerializeField] UILabel rewardLabel = null; 
    [SerializeField] UISprite rewardTrophy = null; 
    [SerializeField] UISprite currencyIcon = null; 

    [SerializeField] GameObject rewardObj = null;

    /// <summary>
    /// Cached from SocialFeats at the start of SetDetails. CheckSocial and ChallengesUI read it, so
    /// they only work after SetDetails has run.
    /// </summary>
    private MessageList inbox;

    private void OnEnable()
    {
        // Re-reads the shared inbox message on every enable, so the message must be stored in
        // SocialFeats.inboxMessage before this view is activated.
        SetDetails();
    }

    private void ResetChallengerInfo()
    {
    }

    #region SHOW

    private void CheckSocial()
    {
        // Starts from the default picture so a message with no matching social entry does not keep
        // the previous sender's image.
        profilePicture.mainTexture = defaultPic as Texture;
        profilePicture.width = 150;
        profilePicture.height = 93;
        profilePicture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

        // User id 1 gets the admin picture. For other users only the first social entry is
        // checked, and only a "facebook" entry loads its image URL.
        if (inbox.userId == 1)
            profilePicture.mainTexture = Singleton<SocialFeats>.Instance.adminPics as Texture;
        else
        {
			if( inbox.social.Count > 0 )
			{
				if (inbox.social[0].type == "facebook")
				{
					SetAvatar(inbox.social[0].imageUrl);
				}
			}
        }
    }

    private void SetAvatar(string avatarurl)
    {
        // Hands the target texture, the URL and PlayerStats.defaultPic to Game.LoadProfilePicture,
        // which does the loading.
        Singleton<Game>.Instance.LoadProfilePicture(profilePicture, avatarurl, PlayerStats.defaultPic);
    }

     public void SetDetails()
    {
        // readObj is switched on here because HideAllButton leaves it alone, while the challenge
        // layouts switch it off.
        readObj.SetActive(true);
        inbox = Singleton<SocialFeats>.Instance.inboxMessage;
        username.text = inbox.username;                                            
        messageLabel.text = inbox.message;                                         
        dateLabel.text = inbox.elapseTime;
        messageType = inbox.messageTypeId;
        UpperLabel.text = string.Empty;
		// Non-challenge layouts show this translated caption; the challenge case clears it and
		// uses UpperLabel instead.
		FromToLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_5");

        // Clears every button and optional panel so that each case switches on only what its
        // layout needs.
        HideAllButton();

        ResetChallengerInfo();
        
        // Only the last two digits select the layout, so a type value of 207, for example, is
        // handled as case 7.
        int Msgtype = (int)messageType % 100;

        switch (Msgtype)
        {
            case 1: //Normal
                NormalButton.SetActive(true);
                break;
            case 2: //Challenge
				readObj.SetActive(false);
        		readChallengeObj.SetActive(true);
            	circuitObj.SetActive(true);
            	circuitTexture.mainTexture = null;

				UpperLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_6");
				FromToLabel.text = string.Empty;

				// A challenge body looks like "text|a:3,b:42,c:1500". The part before the pipe is
				// shown, and each comma pair is split on ':' with only the value kept, giving
				// circuit 3, challenge id 42 and score 1500 in that fixed order.
				string[] Challenge = inbox.message.Split('|');
				messageChallengeLabel.text = Challenge[0];
				circuitName.text = string.Empty;

				// Only an "initialized" challenge offers accept and reject; any other state offers
				// delete alone.
				if(inbox.state == "initialized")
				{
					RejectAcceptButton.SetActive(true);
				}
				else
				{
					DeleteButton.SetActive(true);
				}

				if(Challenge.Length > 1)
				{
					string[] BeforeParser = Challenge[1].Split(',');

					string[] CircuitParser = BeforeParser[0].Split(':');
                    string[] challengeIdParser = BeforeParser[1].Split(':');
					string[] ScoreParser = BeforeParser[2].Split(':');
					
					int CircuitIndex = int.Parse(CircuitParser[1]);
                    int challengeId = int.Parse(challengeIdParser[1]);
					int Score = int.Parse(ScoreParser[1]);

					circuitLoader.SetActive(true);
					// Country and short name come from Game by circuit number, and LoadCircuit
					// then sets the picture.
					circuitCountry.text = Singleton<Game>.Instance.CircuitCountry(CircuitIndex);
					circuitName.text = Singleton<Game>.Instance.CircuitShortName(CircuitIndex);
					LoadCircuit(CircuitIndex);
					
					// Records the challenge in Game.UserChallengeInfo, taking the sender's name
					// and user id from the shared inbox message.
					Singleton<Game>.Instance.UserChallengeInfo.username = Singleton<SocialFeats>.Instance.inboxMessage.username;
                    Singleton<Game>.Instance.UserChallengeInfo.challengeId = challengeId;
					Singleton<Game>.Instance.UserChallengeInfo.score = Score;
					Singleton<Game>.Instance.UserChallengeInfo.challengerUserId = Singleton<SocialFeats>.Instance.inboxMessage.userId;
					Singleton<Game>.Instance.UserChallengeInfo.circuitId = CircuitIndex;
				}
                break;
            case 3: //Challenge
				DeleteButton.SetActive(true);

                // Types 3, 4 and 9 share ChallengesUI, which shows the circuit but writes no
                // challenge info.
                ChallengesUI();
                
                break;
            case 4: //Challenge Accepted
				DeleteButton.SetActive(true);

                ChallengesUI();
                
                break;
            case 5: //Normal Without Reply
				DeleteButton.SetActive(true);
                break;
            case 6: //Closed League Reward
				DeleteButton.SetActive(true);

                // The body looks like "text|a:1st,b:25000". The first value becomes "1st reward:",
                // and the amount is formatted with group separators, so 25000 shows as 25,000
                // under an English culture.
                string[] Reward = inbox.message.Split('|');
                messageLabel.text = Reward[0];

                rewardObj.SetActive(true);

                if(Reward.Length > 1)
                {
                    string[] Position = Reward[1].Split(',');
                    
                    string[] PositionParser = Position[0].Split(':');
                    string[] RewardParser = Position[1].Split(':');
                                        
                    string Posit = PositionParser[1].ToString();
                    int RewardInt = int.Parse(RewardParser[1]);
                    string Reward2 = RewardInt.ToString("n0");

                    rewardTitleLabel.text = Posit + " reward:";
                    rewardLabel.text = Reward2;
                    // Only 1st, 2nd and 3rd pick a trophy sprite; any other position leaves the
                    // sprite as it was.
                    if(Posit == "1st")
                    {
                        rewardTrophy.spriteName = "trophy-1";
                    }
                    if(Posit == "2nd")
                    {
                        rewardTrophy.spriteName = "trophy-2";
                    }
                    if(Posit == "3rd")
                    {
                        rewardTrophy.spriteName = "trophy-3";
                    }
                    rewardTrophy.MakePixelPerfect();
                }

                break;
            case 7://tourrewards
				DeleteButton.SetActive(true);
                // Pipe fields are read by position: 0 reward key, 1 receipt, 2 place, 3 tournament
                // name key, 4 prize name key for the physical prize type, and an optional 5 class
                // id.
                string[] Rewards = inbox.message.Split('|');
                string rewardsType = Rewards[0];
                string place,tournName,prizeName,rewardText;
                
                if(Rewards.Length > 1)
                {
                rewardText = string.Empty;
				place = Rewards[2];

			        tournName = Rewards[3];
                    string tournClassId = Rewards.Length >=6 ? Rewards[5] : string.Empty;
                    // A class id other than empty, "0" or "1" is appended to the translated name,
                    // so "4" turns "Cup" into "Cup #4".
                    string suffix = string.IsNullOrEmpty(tournClassId) || tournClassId == "0" || tournClassId == "1"  ? string.Empty : " #" + tournClassId;
                    tournName = Singleton<Game>.Instance.GetTranslatedText(tournName) + suffix ;


                    // "tw_phys" switches to the reward button and seeds TournamentRewardInfo with
                    // the receipt, type and message id, clearing the name, email and address
                    // fields.
                    if(rewardsType == "tw_phys")
                    {
						HideAllButton();
						NormalRewardButton.SetActive(true);

						Singleton<Game>.Instance.TournamentRewardInfo.name = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.email = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.address = string.Empty;
						Singleton<Game>.Instance.TournamentRewardInfo.receipt = Rewards[1];
						Singleton<Game>.Instance.TournamentRewardInfo.type = rewardsType;
                        Singleton<Game>.Instance.TournamentRewardInfo.messageId = inbox.id.ToString();

                        rewardText = Singleton<Game>.Instance.TranslateString(rewardsType);
                        prizeName = Rewards[4];
				        
                        prizeName = Singleton<Game>.Instance.GetTranslatedText(prizeName);
                        // The translated text is a template holding <PLACE>, <TOURNNAME> and
                        // <PRIZENAME> placeholders.
                        messageLabel.text = rewardText.Replace("<PLACE>", place).Replace("<TOURNNAME>", tournName).Replace("<PRIZENAME>", prizeName);
                    }
                    else
                    {
                        rewardText = Singleton<Game>.Instance.TranslateString(rewardsType);
                        messageLabel.text = rewardText.Replace("<PLACE>", place).Replace("<TOURNNAME>", tournName);
                    }
                }

                // A claimed reward overrides whatever buttons were set above and leaves only
                // delete.
                if(inbox.state == "claimed") {
					HideAllButton();
					DeleteButton.SetActive(true);
				}

                break;
            case 8:
				DeleteButton.SetActive(true);
                break;
            case 9: //Challenge Reject
				DeleteButton.SetActive(true);
                ChallengesUI();
                break;
         case 10:
                NormalRewardButton.SetActive(true);
                
                // The label shows only the first field. The value after the first ':' of the
                // second field becomes the FWC season receipt.
                string[] Reward3 = inbox.message.Split('|');
                messageLabel.text = Reward3[0];

                if (Reward3.Length > 1)
                {
                    string[] Position3 = Reward3[1].Split(',');

                    string[] PositionParser3 = Position3[0].Split(':');

                    string Reward3Int = PositionParser3[1];

                    Singleton<Game>.Instance.FWCRewardInfo.email = string.Empty;
                    Singleton<Game>.Instance.FWCRewardInfo.address = string.Empty;
                    Singleton<Game>.Instance.FWCRewardInfo.receipt = Reward3Int;
                    Singleton<Game>.Instance.FWCRewardInfo.type = "FWCSeason";
                                       	
                }
                break;
            case 11:      //FWC round reward
				NormalRewardButton.SetActive(true);
                
				UpperLabel.text = Singleton<Game>.Instance.TranslateString("FWC");
				string[] Reward4 = inbox.message.Split('|');

				// Shown raw first, then replaced by the filled template when at least six fields
				// are present.
				messageLabel.text = Reward4[0];

				if(Reward4.Length > 5)
				{
					string baseStr = Singleton<Game>.Instance.TranslateString(Reward4[0]);
					string[] pair = new string[] {"<AAA>","<BBB>","<CCC>","<DDD>","<EEE>"};
					// Fields 1 to 5 fill <AAA> to <EEE> in order. A field that starts with '~' and
					// is longer than one character is translated without the '~', so "~gold"
					// becomes the translation of "gold".
					for(int i = 1; i < Reward4.Length; i++)
					{
						string val = Reward4[i];
						if(Reward4[i].Length > 1 && Reward4[i][0] == '~')
							val = Singleton<Game>.Instance.TranslateString(Reward4[i].Substring(1));

						baseStr = baseStr.Replace(pair[i-1],val);
					}
					// Turns the literal backslash-n pair from the translation into a real line
					// break.
					messageLabel.text = baseStr.Replace("\\n","\r\n");

					// Field 5 both fills <EEE> and becomes the FWC round receipt.
					string Reward4Int = Reward4[5];
					Singleton<Game>.Instance.FWCRewardInfo.email = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.address = string.Empty;
					Singleton<Game>.Instance.FWCRewardInfo.receipt = Reward4Int;
                    Singleton<Game>.Instance.FWCRewardInfo.type = "FWCRound";
				}
                break;

            case 15: //new form for reply message friend request
				DeleteButton.SetActive(true);
                string[] Reply = inbox.message.Split('|');
                string replyString;
                 if(Reply.Length > 1)
                {
                    replyString = Singleton<Game>.Instance.TranslateString(Reply[0]);

                    // Fields 1 and 2 fill <AAA> and <BBB> in the translated template.
                    messageLabel.text = replyString.Replace("<AAA>",Reply[1]).Replace("<BBB>",Reply[2]);
                }

                break;

                //from admin message
            case 16: 
				DeleteButton.SetActive(true);
                string[] FromAdmin = inbox.message.Split('|');
                string adminString;
                 if(FromAdmin.Length > 1)
                {
                    adminString = Singleton<Game>.Instance.TranslateString(FromAdmin[0]);

                    // Only field 1 is substituted, into <AAA>.
                    messageLabel.text = adminString.Replace("<AAA>",FromAdmin[1]);
                }

                break;

            case 17:  
				DeleteButton.SetActive(true);

				string[] Reward5 = inbox.message.Split('|');
                string translatedMsg, playerName,level,className;
                 if(Reward5.Length > 1)
                {
                    translatedMsg = Singleton<Game>.Instance.TranslateString(Reward5[0]);
                    playerName = Singleton<Game>.Instance.TranslateString(Reward5[1]);
                    level =  Reward5[2];
                    className = Singleton<Game>.Instance.TranslateString(Reward5[3]);

                    // <AAA> takes field 1 as sent, <BBB> takes the level and <CCC> takes the
                    // translated class name.
                    messageLabel.text = translatedMsg.Replace("<AAA>",Reward5[1]).Replace("<BBB>",level).Replace("<CCC>",className);
                }
                break;
            default:
				DeleteButton.SetActive(true);

				//SET MESSAGE
				string[] messageData = inbox.message.Split('|');

				// Any other type is a translation key followed by up to six values for <AAA> to
				// <FFF>. These use the same '~' translation rule and line-break handling as type
				// 11.
				if(messageData.Length > 0)
				{
					string messageString = Singleton<Game>.Instance.TranslateString(messageData[0]);
					string[] replaceKeys = new string[] {"<AAA>","<BBB>","<CCC>","<DDD>","<EEE>","<FFF>"};
					for(int i = 1; i < messageData.Length; i++)
					{
						string val = messageData[i];
						if(messageData[i].Length > 1 && messageData[i][0] == '~')
							val = Singleton<Game>.Instance.TranslateString(messageData[i].Substring(1));
						
						messageString = messageString.Replace(replaceKeys[i-1], val);
					}
                    
                    messageLabel.text = messageString.Replace("\\n","\r\n");
				}
                break;
        }

        if(scrollview != null)
            this.scrollview.ResetPosition();

        // Only unread messages are reported through Endpoints, with no completion callback.
        if(!inbox.isRead)
			Singleton<Endpoints>.Instance.MarkAsReadMessage(inbox.id, null);
				
        // The sender picture is set last, after whichever layout ran.
        CheckSocial();
    }

    #endregion

    /// <summary>
    /// Shows the challenge and circuit panels for a body of the form "text|a:N,...", reading only
    /// the circuit number before the first comma.
    /// </summary>
    private void ChallengesUI()
    {
        readObj.SetActive(false);
        readChallengeObj.SetActive(true);
        circuitObj.SetActive(true);
        circuitTexture.mainTexture = null;

        string[] message = inbox.message.Split('|');
        messageChallengeLabel.text = message[0];
        circuitName.text = string.Empty;
        if(message.Length > 1)
        {
            string[] Position = message[1].Split(',');
            
            string[] CircuitParser = Position[0].Split(':');

            int CircuitIndex = int.Parse(CircuitParser[1]);

            circuitLoader.SetActive(true);
            circuitCountry.text = Singleton<Game>.Instance.CircuitCountry(CircuitIndex);
            circuitName.text = Singleton<Game>.Instance.CircuitShortName(CircuitIndex);
            LoadCircuit(CircuitIndex);
        }
    }

    /// <summary>
    /// Runs the full HideAllButton reset, including the challenge and reward panels, and leaves
    /// only delete visible.
    /// </summary>
    public void ShowDeleteButton()
    {
        HideAllButton();
        DeleteButton.SetActive(true);
    }

    #region

    private IEnumerator LoadTexture(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        circuitTexture.mainTexture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
        www.LoadImageIntoTexture(circuitTexture.mainTexture as Texture2D);

        www.Dispose();
        www = null;

        circuitLoader.SetActive(false);
    }

    /// <summary>
    /// Loads the circuit picture synchronously from Resources at "Circuit/" plus the name from
    /// Game.CircuitName, so the loader indicator is hidden straight after.
    /// </summary>
    private void LoadCircuit(int circuitId)
    {
        string circuitName = Singleton<Game>.Instance.CircuitName(circuitId);

        circuitTexture.mainTexture = Resources.Load("Circuit/" + circuitName) as Texture2D;
        circuitTexture.MakePixelPerfect();

        circuitLoader.SetActive(false);
    }

    #endregion

    /// <summary>
    /// Restores the write label to its translated prompt and empties the typed input.
    /// </summary>
    public void ResetWriteMessage()
    {
        writeLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_4");
        writeInput.value = null;    
    }

    /// <summary>
    /// Also hides the challenge, circuit and reward panels; readObj is left as it is.
    /// </summary>
    private void HideAllButton()
    {
        ReplyButton.SetActive(false);
        DeleteButton.SetActive(false);
        NormalButton.SetActive(false);
        RejectAcceptButton.SetActive(false);
        NormalRewardButton.SetActive(false);

        readChallengeObj.SetActive(false);
        circuitObj.SetActive(false);

        rewardObj.SetActive(false);
    }

    public void OnClickReply()
    {
        // Copies the current write label text into SocialFeats.inboxWriteMessage and switches the
        // caption to the reply wording.
        Singleton<SocialFeats>.Instance.inboxWriteMessage = writeLabel.text;          
		FromToLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_3");                      
    }

    public void OpenSendReplyReward()
    {
        // FWC round and season rewards open the FWC sender and tournament rewards open the
        // tournament sender; any other type does nothing.
        if (messageType == InboxMessageType.FWCRound || messageType == InboxMessageType.FWCSeason)
        {
            Singleton<Menu>.Instance.TransitionKeys("RewardFWCSender", TransitionState.In, null);
        }
        else if (messageType == InboxMessageType.TournamentReward)
        {
            Singleton<Menu>.Instance.TransitionKeys("RewardTournamentSender", TransitionState.In, null);
        }
    }

    public void CloseSendReplyReward()
    {
        // Mirrors OpenSendReplyReward with the Out transition, using the same type check.
        if (messageType == InboxMessageType.FWCRound || messageType == InboxMessageType.FWCSeason)
        {
            Singleton<Menu>.Instance.TransitionKeys("RewardFWCSender", TransitionState.Out, null);
        }
        else if (messageType == InboxMessageType.TournamentReward)
        {
            Singleton<Menu>.Instance.TransitionKeys("RewardTournamentSender", TransitionState.Out, null);
        }
    }
}
