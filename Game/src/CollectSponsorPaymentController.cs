/*
 * Runs the sponsor payment popup: it shows the equipped bike's sponsor state and an estimated
 * payout, then collects the payment after the player watches an ad. OnSponsorChange runs on every
 * TransitionIn. It syncs the selected sponsor with the bike, enables or disables the change and
 * collect buttons by bike category, computes the payout text and fills the bonus grid. ShowAds
 * plays a clip, then shows an ad through UnityAdsManager, and its result picks OnFailed,
 * OnCancelled or OnConfirmed. A confirmed ad calls the collect endpoint and opens the team manager
 * panel in its reward state. cntAds and isSkip, reset by InitialCollect, decide which panel state
 * and which endpoint call follow.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using UnityEngine;

public class CollectSponsorPaymentController : IxraLiaTweenPopup, IMenuTransition
{
	[SerializeField]
	protected GameObject tribulObj;

    [SerializeField]
    protected UITexture biketexture;
	
	[SerializeField]
	protected UIScrollView scrollview;
	
	[SerializeField]
	protected UIGrid grid;	
	
	[SerializeField]
	protected UILabel payRatePrize;
	
	[SerializeField]
	protected UILabel nosponsorLabel;	

	private int MaxAds = 4;

	[SerializeField]
	protected GameObject bonusPrefab;	

	[SerializeField]
	protected GameObject changeSponsorBtn;	
	
	[SerializeField]
	protected UILabel changeButtonLabel;	

	[SerializeField]
	protected GameObject collectButton;	

	[SerializeField]
	protected GameObject changeSponsorBtnPulse;	

	[SerializeField]
	protected GameObject YourSponsorObj;	

	[SerializeField]
	protected GameObject SponsorBonusesObj;	

	/// <summary>
	/// Five labels whose text is parsed as float rates for manager levels 1 to 5; fewer entries or
	/// non-numeric text throws in OnSponsorChange.
	/// </summary>
	[SerializeField]
	protected UILabel[] SponsorPaymentsCost;	

	[SerializeField]
	protected GameObject DummyPopUp;			

	[SerializeField]
	protected GameObject RewardPopUp;				
	
	/// <summary>
	/// These four are fetched lazily on the first OnSponsorChange and then reused.
	/// </summary>
	private UIButton changebutton;
	
	private BoxCollider2D boxcollider;
	
	private UIButton collectbutton;
	
	private BoxCollider2D collectboxcollider;
	
	[SerializeField]
	protected UILabel collectLabel;
	
	[SerializeField]
	protected GameObject TeamManagerObj;
	
	/// <summary>
	/// ShowTeamManager indexes entries 0 to 4, so five are needed.
	/// </summary>
	[SerializeField]
	protected GameObject[] ButtonObjs;
	
	[SerializeField]
	protected UILabel ContentLabel;
	
	/// <summary>
	/// Counts team manager panel openings since InitialCollect; ShowTeamManager increments it every
	/// time, including for the reward state.
	/// </summary>
	private int cntAds;
	
	/// <summary>
	/// Set by CloseCollectWithReward, so the next AnotherCollect closes the panel instead of
	/// offering another ad.
	/// </summary>
	private bool isSkip;
	
	[SerializeField]
	protected GameObject blackObj;

	[SerializeField]
	protected TweenColor tweencolor;

	[SerializeField]
	protected UILabel[] SponsorText;

	/// <summary>
	/// ShowTeamManager reads entries 0 to 3 as the message text for its three states.
	/// </summary>
	[SerializeField]
	protected UILabel[] AdsPopupText;

	[SerializeField]
	protected GameObject infoPopup;	

	[SerializeField]
	protected UILabel FTUELabel;	

	[SerializeField]
	protected UILabel FTUELabel1;

	[SerializeField]
	protected UILabel FTUELabel2;
	
	
	//***********************************
	//COINS SCREEN
	//***********************************
	public GameObject coinUIObj;
	
	public UILabel coinLabel;
	
	public override void TransitionIn(System.Action callback = null)
	{
		base.TransitionIn(callback);
		OnSponsorChange();
	}
	
	public override void TransitionOut(System.Action callback = null)
	{
		base.TransitionOut(callback);
	}
	
	//***********************************	
	//SPONSOR
	//***********************************	
	private void SetUpPaymentBonus()
	{		
		for(int i=0; i<grid.gameObject.transform.childCount; i++)
		{
			Destroy(grid.gameObject.transform.GetChild(i).gameObject);
		}
		// PopulatePaymentBonus only waits 0.1 seconds, so this leaves the grid empty.
		StartCoroutine((this.PopulatePaymentBonus()));
	}
	
	private IEnumerator PopulatePaymentBonus()
	{
		//delay populating sponsor bonus
		yield return new WaitForSeconds(0.1f);


	}	
	
	private Texture2D GetTexture(string directory, string name)
	{
		// Loads from Resources at "directory/name"; a missing asset gives null, and an asset that
		// is not a Texture2D makes the cast throw.
		Texture2D texs = (Texture2D)Resources.Load(directory+"/"+name);
		return texs;
	}

	
	public void OnSponsorChange()
	{
		// Destroy takes effect at the end of the frame, so childCount stays the same while this
		// loop runs and every child gets removed.
		for(int i=0; i<grid.gameObject.transform.childCount; i++)
		{
			Destroy(grid.gameObject.transform.GetChild(i).gameObject);
		}


		//check if selected sponsor is different from sponsor id on bike detail
		if(Singleton<Bikes>.Instance.selectedSponsor.name != Singleton<Bikes>.Instance.equippedBike.Sponsorship && !string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Sponsorship))
		{
			// Sponsorship is an id string; int.Parse below throws if it is not numeric. The last
			// sponsor with a matching id becomes the selected one.
			string sponsorId = (!string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Sponsorship)) ? Singleton<Bikes>.Instance.equippedBike.Sponsorship : "0";
			//check sponsor list
			List<SponsorInfo> sponsorList = new List<SponsorInfo>(Singleton<Bikes>.Instance.sponsors);

			for(int i=0; i<sponsorList.Count; i++)
			{
				if(sponsorList[i].id == int.Parse(sponsorId))
				{
					Singleton<Bikes>.Instance.selectedSponsor = sponsorList[i];
				}
			}
		}
		
		if(!changebutton) changebutton = changeSponsorBtn.GetComponent<UIButton>();
		if(!boxcollider) boxcollider = changeSponsorBtn.GetComponent<BoxCollider2D>();
		if(!collectbutton) collectbutton = collectButton.GetComponent<UIButton>();
		if(!collectboxcollider) collectboxcollider = collectButton.GetComponent<BoxCollider2D>();
		
        if (changebutton) changebutton.state = UIButtonColor.State.Disabled;
		if(boxcollider) boxcollider.enabled = false;
		
        if (collectbutton) collectbutton.state = UIButtonColor.State.Disabled;
		if(collectboxcollider) collectboxcollider.enabled = false;
		
		// The collect label starts grey and turns white only in the branches that enable
		// collecting.
		collectLabel.color = collectbutton.disabledColor;
		
		YourSponsorObj.SetActive(false);
		SponsorBonusesObj.SetActive(false);
		
		bool needToCollectSponsor = true;
		
		tweencolor.enabled = false;
		// Open bikes can change sponsor. With no sponsor ("" or "0") the button reads Get
		// Sponsored, pulses, and collecting stays disabled; with a sponsor both buttons work.
		if(Singleton<Bikes>.Instance.equippedBike.Category == "Open")
		{
			//show Change Button
			changeSponsorBtn.SetActive(true);
			
			if(string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Sponsorship) || Singleton<Bikes>.Instance.equippedBike.Sponsorship == "0")
			{				
				//Change Label to (get_sponsored_text) - (Get Sponsored)
				changeButtonLabel.GetComponent<LabelLocalizer>().ChangeKey = "get_sponsored_text";
				changeButtonLabel.GetComponent<LabelLocalizer>().UpdateLocalization();
				changeSponsorBtnPulse.GetComponent<TweenColor>().enabled = true;
				needToCollectSponsor = false;
			}
			else
			{
				YourSponsorObj.SetActive(true);
				SponsorBonusesObj.SetActive(true);
				//Change Label to (change_sponsor_text) - (Change Sponsor)
				changeButtonLabel.GetComponent<LabelLocalizer>().ChangeKey = "change_sponsor_text";
				changeButtonLabel.GetComponent<LabelLocalizer>().UpdateLocalization();
				changeSponsorBtnPulse.GetComponent<TweenColor>().enabled = false;
				changeSponsorBtnPulse.GetComponent<TweenAlpha>().enabled = true;

				if(collectbutton) collectbutton.state = UIButtonColor.State.Normal;
				if(collectboxcollider) collectboxcollider.enabled = true;	
				collectLabel.color = Color.white;
				tweencolor.enabled = true;
			}

            if (changebutton) changebutton.state = UIButtonColor.State.Normal;
			if(boxcollider) boxcollider.enabled = true;		
		}
		else
		{
			YourSponsorObj.SetActive(true);
			SponsorBonusesObj.SetActive(true);
			//Change Label to (change_sponsor_text) - (Change Sponsor)
			changeButtonLabel.GetComponent<LabelLocalizer>().ChangeKey = "change_sponsor_text";
			changeButtonLabel.GetComponent<LabelLocalizer>().UpdateLocalization();

            if (collectbutton) collectbutton.state = UIButtonColor.State.Normal;
			if(collectboxcollider) collectboxcollider.enabled = true;	
			collectLabel.color = Color.white;
			
			//hide Change Button
			changeSponsorBtn.SetActive(false);
			tweencolor.enabled = true;
		}
		
		if(Singleton<Bikes>.Instance.equippedBike.Category == "Team" || Singleton<Bikes>.Instance.equippedBike.Category == "Pro Team")
		{
			// Team and Pro Team bikes are cleared here, so they always take the sponsor-list
			// branch below.
			Singleton<Bikes>.Instance.equippedBike.Sponsorship = string.Empty;
		}
		
		
		int randomNumberPlus = 0;
		//increment sponsor payout for connected users
		if (Facebook.Unity.FB.IsLoggedIn || Singleton<Player>.Instance.SocialConnection)
		{
			// Connected players get 70 added to the daily pay before the rate is applied.
			randomNumberPlus = 70;
		}

		float SponsorBase = 0;

		//Get sponsor values per GM level
		float SponsorRateLevel1 = float.Parse(SponsorPaymentsCost[0].text); 
		float SponsorRateLevel2 = float.Parse(SponsorPaymentsCost[1].text);
		float SponsorRateLevel3 = float.Parse(SponsorPaymentsCost[2].text);
		float SponsorRateLevel4 = float.Parse(SponsorPaymentsCost[3].text);
		float SponsorRateLevel5 = float.Parse(SponsorPaymentsCost[4].text);

		int resultSponsorPayment = 0;

		// A GeneralManager value outside 1 to 5 leaves SponsorBase at 0, so the payout is the
		// daily pay times 4 with no bonus.
		if(Singleton<Bikes>.Instance.equippedBike.GeneralManager==1) SponsorBase = SponsorRateLevel1; // General Manager
		if(Singleton<Bikes>.Instance.equippedBike.GeneralManager==2) SponsorBase = SponsorRateLevel2; // Sports Director
		if(Singleton<Bikes>.Instance.equippedBike.GeneralManager==3) SponsorBase = SponsorRateLevel3; // Team Manager
		if(Singleton<Bikes>.Instance.equippedBike.GeneralManager==4) SponsorBase = SponsorRateLevel4; // Legendary Manager
		if(Singleton<Bikes>.Instance.equippedBike.GeneralManager==5) SponsorBase = SponsorRateLevel5; // Ixralia Legend

		Debug.Log("SPONSOR AMOUNT: "+SponsorBase);

		//Get Team Prize Amount
		float ComputeRiderPay = 0;
		
		// No own sponsor: the payout comes from the list sponsor whose categoryId fits the bike (3
		// for Team, 4 for Pro Team). If several match, the last one wins; if none match, "0" is
		// shown.
		if(string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Sponsorship) || Singleton<Bikes>.Instance.equippedBike.Sponsorship == "0")
		{			
			
			//Get List of Sponsors
			List<SponsorInfo> sponsorList = new List<SponsorInfo>(Singleton<Bikes>.Instance.sponsors);
			
			for(int i=0; i<sponsorList.Count; i++)
			{
				if(Singleton<Bikes>.Instance.equippedBike.Category == "Team" && sponsorList[i].categoryId == 3)
				{
					//Compute Team Prize
					//------------------------------------------------------------------------------------------
					ComputeRiderPay = sponsorList[i].sponsorBase.amount/7;
					float dailyPayWithBonus = (ComputeRiderPay + randomNumberPlus);
					
					//Get rate of sponsor amount
					float sponsorRate = SponsorBase / (float)100;
					
					// Payout is (amount/7 + bonus) × (1 + SponsorBase/100) × 4, rounded. Example:
					// amount 700, connected, SponsorBase 10 gives (100 + 70) × 1.1 × 4 = 748.
					resultSponsorPayment = Mathf.RoundToInt(((sponsorRate*dailyPayWithBonus)+dailyPayWithBonus)*4);				
				}	
				
				if(Singleton<Bikes>.Instance.equippedBike.Category == "Pro Team" && sponsorList[i].categoryId == 4)
				{
					//Compute Team Prize
					//------------------------------------------------------------------------------------------
					ComputeRiderPay = sponsorList[i].sponsorBase.amount/7;
					float dailyPayWithBonus = (ComputeRiderPay + randomNumberPlus);
					
					//Get rate of sponsor amount
					float sponsorRate = SponsorBase / (float)100;
					
					resultSponsorPayment = Mathf.RoundToInt(((sponsorRate*dailyPayWithBonus)+dailyPayWithBonus)*4);
				}
				
			}
			
			// "n0" adds group separators with no decimals, so 12345 shows as "12,345" under a
			// culture that uses commas.
			string SponsorPaymenttext = resultSponsorPayment.ToString("n0");
			payRatePrize.text = SponsorPaymenttext;
		}
		else
		{
			// Open bikes with a sponsor use selectedSponsor, which was synced with the bike's
			// sponsor id at the top of this method.
			SponsorInfo tempSponsor = Singleton<Bikes>.Instance.selectedSponsor;
			//Compute Team Prize
			//------------------------------------------------------------------------------------------
			ComputeRiderPay = tempSponsor.sponsorBase.amount/7;
			float dailyPayWithBonus = (ComputeRiderPay + randomNumberPlus);
			
			//Get rate of sponsor amount
			float sponsorRate = SponsorBase / (float)100;
			
			resultSponsorPayment = Mathf.RoundToInt(((sponsorRate*dailyPayWithBonus)+dailyPayWithBonus)*4);
			string SponsorPaymenttext = resultSponsorPayment.ToString("n0");
			payRatePrize.text = SponsorPaymenttext;			
		}
		
		// The old texture is cleared before loading, so a slow load does not leave the previous
		// rider on screen.
		biketexture.mainTexture = null;
        Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(biketexture, Singleton<Bikes>.Instance.equippedBike);
		
		// Bonus rows come only from the sponsor whose id is 15, and only from its goal with id 1.
		// This step is skipped only for an Open bike with no sponsor.
		if(needToCollectSponsor)
		{
			//------------------------------------------------------------------------------------------			
			for (int i = 0; i < Singleton<Bikes>.Instance.sponsors.Count; i++)
			{
				if(Singleton<Bikes>.Instance.sponsors[i].id == 15)
				{
					List<SponsorGoalsList> sponsorBonus = Singleton<Bikes>.Instance.sponsors[i].SponsorGoals;
					for (int j = 0; j < sponsorBonus.Count; j++)
					{
						if(sponsorBonus[j].id == 1)
						{	//ID 1 is Daily Sponsor
							GameObject bonusItemObj = UnityEngine.Object.Instantiate(bonusPrefab, Vector3.zero, Quaternion.identity) as GameObject;
							bonusItemObj.transform.parent = grid.transform;
							bonusItemObj.transform.localScale = Vector3.one;
							// SetBonuses expects this order: id, name, amount, currency type,
							// frequency.
							object[] objs = new object[5];
							objs[0] = sponsorBonus[j].id;
							objs[1] = sponsorBonus[j].name;
							objs[2] = sponsorBonus[j].amount;
							objs[3] = sponsorBonus[j].currencyType;
							objs[4] = sponsorBonus[j].frequency;
							SponsorBonusItem bonusItem = bonusItemObj.GetComponent<SponsorBonusItem>();
							bonusItem.SetBonuses(objs);
						}
					}
				}
			}
		}

		// Waiting lets destroyed rows leave and new rows settle before the grid is laid out and
		// the scroll view reset, 0.2 seconds apart.
		StartCoroutine(delayPosition());

		//FTUE
		CollectSponsorFTUE();
		
	}

	private void CollectSponsorFTUE()
	{
		infoPopup.SetActive(false);
		if(Singleton<Bikes>.Instance.equippedBike.Category=="Open")
		{
			// Each info text is shown once per device: the no-sponsor flag and the with-sponsor
			// flag are separate, so a player can see both.
			if(	string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Sponsorship) || Singleton<Bikes>.Instance.equippedBike.Sponsorship == string.Empty || Singleton<Bikes>.Instance.equippedBike.Sponsorship == "0")
			{
				//No Sponsor						
				if(!SecurePrefs.HasKey("NoSponsor"))
				{
					// A missing key is created as 0 first, so GetInt below reads 0 and the popup
					// shows.
					SecurePrefs.SetInt("NoSponsor",0);
				}
				
				int infoShown = SecurePrefs.GetInt("NoSponsor");
				
				if(infoShown==0)
				{
					infoPopup.SetActive(true);
					FTUELabel.text = FTUELabel1.text;
					// Setting 1 right after showing keeps the popup from appearing again.
					SecurePrefs.SetInt("NoSponsor",1);
				}
				
			}
			else
			{
				SetFTUEWithSponsor();
			}
		}
		else
		{
			SetFTUEWithSponsor();
		}
			
	}	

	private void SetFTUEWithSponsor()
	{
		//With Sponsor						
		if(!SecurePrefs.HasKey("WithSponsor"))
		{
			SecurePrefs.SetInt("WithSponsor",0);
		}
		
		int infoShown = SecurePrefs.GetInt("WithSponsor");
		
		if(infoShown==0)
		{
			infoPopup.SetActive(true);
			FTUELabel.text = FTUELabel2.text;
			SecurePrefs.SetInt("WithSponsor",1);
		}		
	}
	
	private IEnumerator delayPosition()
	{
		yield return new WaitForSeconds(0.2f);
		grid.Reposition();
		yield return new WaitForSeconds(0.2f);
		scrollview.ResetPosition();		
	}	
	
	//***********************************
	//ADS
	//***********************************
	public void ShowAds()
	{


		// The panel is hidden, sound removed and a black overlay shown before the clip, and each
		// step is undone if the clip fails to play.
		TeamManagerObj.SetActive(false);
		Singleton<Audio>.Instance.RemoveSound();
		blackObj.SetActive(true);
				
		// isPlayingAds stays true until one of the ad result handlers or the no-video callback
		// clears it.
		Singleton<Game>.Instance.isPlayingAds = true; 


        if (Handheld.PlayFullScreenMovie("clip/motogplogo.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill))
        {
            StartCoroutine(delayShowAdplacement());
        }
        else
        {
            Singleton<Game>.Instance.isPlayingAds = false;
            blackObj.SetActive(false);
            Singleton<Audio>.Instance.ReturnSound();
            TeamManagerObj.SetActive(true);
        }
	}
	
	private IEnumerator delayShowAdplacement()
	{
		// The "FirsAdWatch" flag is set as soon as the ad flow starts, before any result is known.
		SecurePrefs.SetInt("FirsAdWatch",1);
		
		yield return new WaitForSeconds(0.1f);
		UnityAdsManager.Manager.ShowAd(delegate{
							
				// resultValue is read inside the callback: 0 for failure, 1 for cancel, 2 for
				// confirmation; other values do nothing.
				if(UnityAdsManager.Manager.resultValue == 0)
				{
					//Failed
					OnFailed();
				}
				
				if(UnityAdsManager.Manager.resultValue == 1)
				{
					//Cancelled
					OnCancelled();
				}
				
				if(UnityAdsManager.Manager.resultValue == 2)
				{
					//Confirmed
					OnConfirmed();
				}
			},delegate {
				//No Video Available
				blackObj.SetActive(false);
				Singleton<Audio>.Instance.ReturnSound();
				Singleton<Game>.Instance.isPlayingAds = false;
				Singleton<Menu>.Instance.UpdateNoticeMessage(Singleton<Game>.Instance.TranslateString("notice_advisory"),Singleton<Game>.Instance.TranslateString("video_not_ready"),null,true,"OK",true);
			});
	}
	
	public void InitialCollect()
	{
		cntAds =0;
		isSkip = false;
		
		// Starts a fresh collect flow: state 3 shows the first message with buttons 3 and 4, and
		// cntAds becomes 1.
		ShowTeamManager(3);
	}
	
	public void AnotherCollect()
	{
		// After a reward collected through CloseCollectWithReward, the next request closes the
		// panel instead of offering another ad.
		if(isSkip == true)
		{
			CloseCollect();
		}
		else
		{
			ShowTeamManager(1);
		}
	}
	
	public void CloseCollect()
	{
		isSkip = false;
		TeamManagerObj.SetActive(false);
		
		
	}
	
	public void CloseCollectWithReward()
	{
		isSkip = true;
		TeamManagerObj.SetActive(false);
		
		// Collects with a fixed amount of 1 through delayConfirmed rather than through an ad.
		StartCoroutine(delayConfirmed(1));
	}		
	
	private void ShowTeamManager(int state, int reward=0)
	{
		TeamManagerObj.SetActive(true);
		cntAds++;
		
		// Every state starts with the coin display and all buttons hidden, then turns on only its
		// own parts.
		coinUIObj.SetActive(false);
		hideButtons();
		
		string tempMsg = string.Empty;
		coinLabel.text = string.Empty;
		
		// The extra object is shown only when enableTribul is exactly 1.
		tribulObj.SetActive((Singleton<Game>.Instance.enableTribul == 1) ? true : false);
		
		switch(state)
		{
		case 1:
			tempMsg = AdsPopupText[1].text;
			ButtonObjs[0].SetActive(true);
			ButtonObjs[1].SetActive(true);
			break;
		// The reward state joins two texts with a line break and shows the reward in the coin
		// label.
		case 2:
			tempMsg = AdsPopupText[2].text+"\n"+AdsPopupText[3].text;
			coinUIObj.SetActive(true);
			coinLabel.text = reward.ToString();
			ButtonObjs[2].SetActive(true);
			break;
		case 3:
			tempMsg = AdsPopupText[0].text;
			ButtonObjs[3].SetActive(true);
			ButtonObjs[4].SetActive(true);
			break;
		}
		ContentLabel.text = tempMsg;
	}
	
	private void hideButtons()
	{
		for(int i=0; i<ButtonObjs.Length; i++)
		{
			ButtonObjs[i].SetActive(false);
		}
	}
	
	private void OnCompleted()
	{
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		blackObj.SetActive(false);
	}
	
	private void OnFailed()
	{
		Singleton<Audio>.Instance.ReturnSound();
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
		blackObj.SetActive(false);
		Singleton<Game>.Instance.isPlayingAds = false;
	}
	
	private void OnCancelled()
	{
		Singleton<Audio>.Instance.ReturnSound();
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
		blackObj.SetActive(false);
		Singleton<Game>.Instance.isPlayingAds = false;
	}
	
	private void OnConfirmed()
	{
		Singleton<Audio>.Instance.ReturnSound();
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		blackObj.SetActive(false);
		Singleton<Game>.Instance.isPlayingAds = false;
		
		// The endpoint id depends on category: 12 for Pro Team, 11 for Team, or the parsed sponsor
		// id for Open. Other categories send 0, and an empty Open sponsorship makes int.Parse
		// throw.
		int id = 0;
		if(Singleton<Bikes>.Instance.equippedBike.Category == "Pro Team")
		{
			id = 12;
		}
		if(Singleton<Bikes>.Instance.equippedBike.Category == "Team")
		{
			id = 11;
		}
		if(Singleton<Bikes>.Instance.equippedBike.Category == "Open")
		{
			id = int.Parse(Singleton<Bikes>.Instance.equippedBike.Sponsorship);
		}
		
		Singleton<Endpoints>.Instance.CollectSponsorPayment(id,()=>
		{					
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
			// On success the reward panel shows the first entry of SponsorCollectProperties, which
			// the endpoint call is expected to have filled.
			ShowTeamManager(2,Singleton<Game>.Instance.SponsorCollectProperties[0].amount);
			Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
		},()=>{
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
		
		// This runs straight after the request starts, not when it finishes.
		SecurePrefs.SetInt("FirsAdWatch",1);


	}
	
	private IEnumerator delayConfirmed(int amount)
	{
		// The processing popup flashes for 0.1 seconds before the result is shown.
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		yield return new WaitForSeconds(0.1f);
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
		blackObj.SetActive(false);
		
		
		// The reward panel opens only if at most one panel was shown since InitialCollect. For
		// example, after InitialCollect (count 1) it shows; after an extra AnotherCollect (count
		// 2) it does not.
		if(cntAds<=1)
		{
			ShowTeamManager(2, amount);
		}
		Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
		
		if(isSkip)
		{
			// With isSkip set, the endpoint is called with id -1 and no callbacks, so no result
			// reaches this popup.
			Singleton<Endpoints>.Instance.CollectSponsorPayment(-1,null,null);
		}		
	}
	
	
}
