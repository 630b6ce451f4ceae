/*
 * Drives the continue and time-up screen at race end. It fills the score, coin and diamond labels,
 * then offers either a free continue, while the insurance count lasts, or a priced one. It tweens
 * the labels in and counts down to the post-race result. Continuescreenenable starts either
 * delayAnimatePauseObj or ShowTimeUp on enable. delayAnimatePauseObj ends by starting
 * StartCountDown, which arms the per-second countdown in LateUpdate. isStartTimer is the shared
 * switch that StopTimer, ContinueTimer, ShowTimeUp and buyCheckpoint flip. buyCheckpoint spends
 * coins or diamonds through Endpoints, or opens a shop when funds are short.
 */
using UnityEngine;
using System.Collections;

public class ContinueController : MonoBehaviour {
	
	[SerializeField]
	private GameObject TimeUpLabel;
	[SerializeField]
	private GameObject ContinueLabel;
	[SerializeField]
	private GameObject Timer;
	[SerializeField]
	private GameObject Bike;
	[SerializeField]
	private float counter;
	[SerializeField]
	private float countMax;
	
	[SerializeField]
	private UILabel countLabel;
	
	[SerializeField]
	private GameObject postObj;
	[SerializeField]
	private GameObject continueObj;
	
	
	[SerializeField]
	private UILabel checkpointLabel;
	[SerializeField]
	private GameObject coinObj;
	[SerializeField]
	private GameObject diamondObj;
	
	[SerializeField]
	private UILabel coinlabel;
	[SerializeField]
	private UILabel diamondlabel;
	private int countView;
	[SerializeField]
	private GameObject IconObj;
	
	[SerializeField]
	private GameObject buyObj;
	[SerializeField]
	private UISprite currencySprite;
	[SerializeField]
	private UILabel currencyLabel;

	[SerializeField]
	private GameUIContinueScreenController gameuicontcontroller;
	
	/// <summary>
	/// Continue price per checkpoint, read at index gCheckpointOrdinal - 1 and paired entry by
	/// entry with ContinueCurrency, so both arrays must keep the same length (16).
	/// </summary>
	private static int[] ContinuePrices = new int[]{
		10,
		20,
		50,
		100,
		175,
		250,
		350,
		450,
		600,
		800,
		1200,
		2000,
		3000,
		30,
		40,
		40
	};
	
	/// <summary>
	/// The code below treats 1 as coins and any other value as diamonds; e.g. checkpoint ordinal 14
	/// gives index 13, a price of 30 paid in diamonds.
	/// </summary>
	private static int[] ContinueCurrency = new int[]{1,1,1,1,1,1,1,1,1,1,1,1,1,2,2,2};

	[SerializeField]
	private UILabel scorelabel;
	
	/// <summary>
	/// Blocks AnimatePauseObj from starting a second coroutine until delayAnimatePauseObj clears
	/// it.
	/// </summary>
	private bool isAnimating;
	/// <summary>
	/// Lets LessContinueCount decrement only once per screen; openTimesUp sets it back to false.
	/// </summary>
	private bool isClick;
	
	/// <summary>
	/// Seconds left until the next countdown tick: the first tick comes after 0.7 s, and later
	/// ticks every 1 s because LateUpdate and ResetCounter reset it to 1.
	/// </summary>
	private float temptimer = 0.7f;

	private bool isStartTimer;
	
	/// <summary>
	/// Free continues left, capped at 3; when it is 0 the screen shows a price instead of the free
	/// continue.
	/// </summary>
	private int ContinueInsuranceCount;
	
	private void Start() 
	{
		countView = 0;

		if(Store.Instance)
		{
			// E.g. CheckpointCount 5 gives 3 and 2 gives 2; without a Store instance the count
			// stays 0, so the paid path is used.
			if(Store.Instance.CheckpointCount < 3)
			{
				ContinueInsuranceCount = Store.Instance.CheckpointCount;
			}
			else
			{
				ContinueInsuranceCount = 3;	
			}
		}
	}

	private void LateUpdate()
	{	
		// Counts down in whole seconds. With countMax 10 the label shows 10, then 9 after 0.7 s,
		// then one less each second. On reaching 0 the timer stops, the result screen opens, and
		// the label still updates to 0.
		if(isStartTimer)
		{
			temptimer-=Time.deltaTime;
			if(temptimer <= 0.0f)
			{
				temptimer = 1f;
				counter--; 
				if(counter <= 0)
				{
					isStartTimer = false;
					goToPostRaceResult();
				}
				countLabel.text = counter.ToString();
			}
		}
	}
	
	/// <summary>
	/// Swaps the continue object for the post-race object and plays a fanfare.
	/// </summary>
	private void goToPostRaceResult()
	{
		GameSoundAndMusicManager.PlaySFX(GameSFX.fanfare);
		postObj.SetActive(true);
		continueObj.SetActive(false);
	}
	

	private void Update()
	{
	}

	private void CountTimer()
	{
	}
	
	/// <summary>
	/// Removes the label updaters from Player's static events; Continuescreenenable calls it on
	/// disable.
	/// </summary>
	public void OffDelegates()
	{
		Player.updateCoinsUI -= new Player.UpdateCoinsUI(UpdateCoinsUI);
		Player.updateDiamondUI -= new Player.UpdateDiamondUI(UpdateDiamondUI);
	}
	
	/// <summary>
	/// Each call adds the handlers again, so calls must be paired with OffDelegates to avoid double
	/// updates.
	/// </summary>
	public void ONDelegates()
	{
		Player.updateCoinsUI += new Player.UpdateCoinsUI(UpdateCoinsUI);
		Player.updateDiamondUI += new Player.UpdateDiamondUI(UpdateDiamondUI);
	}
	
	public void StopTimer()
	{
		isStartTimer = false;
		continueObj.SetActive(false);
	}
	
	/// <summary>
	/// temptimer is not reset here, so the first tick uses whatever time it has left.
	/// </summary>
	public IEnumerator StartCountDown()
	{
		counter = countMax;
		countLabel.text = counter.ToString();
		yield return new WaitForSeconds(0.1f);
		isStartTimer = true;
	}
	
	public void AnimatePauseObj(bool isExit)
	{
		if(isAnimating)
			return;
		
		isAnimating = true;
		
		StartCoroutine(delayAnimatePauseObj(isExit));
		
	}
	
	public void UpdateCoinsUI(int value)
	{
       coinlabel.text = value.ToString("n0");
	}
	public void UpdateDiamondUI(int value)
	{
       diamondlabel.text = value.ToString("n0");
	}

	/// <summary>
	/// Time-up-only path: stops the countdown, fills the labels with the current score, and after
	/// the tween and a 1.5 s wait goes straight to the post-race result with no continue offer.
	/// </summary>
	public void ShowTimeUp()
	{
		isStartTimer = false;
		openTimesUp(IxraLiaGameplay.Instance.gGameScore);
		StartCoroutine(delayRaceResult());
	}

	private IEnumerator delayRaceResult()
	{
		// Parks the labels and bike off screen first, so the tween slides TimeUpLabel in from
		// there.
		if(TimeUpLabel.activeSelf)
			TimeUpLabel.transform.localPosition = new Vector3(0,1000,0);
		if(ContinueLabel.activeSelf)
			ContinueLabel.transform.localPosition = new Vector3(0,-2127,0);
		if(Bike.activeSelf)
			Bike.transform.localPosition = new Vector3(0,-2000,0);
		yield return new WaitForSeconds(0.05f);
		if(TimeUpLabel.activeSelf)
			TweenPosition.Begin(TimeUpLabel, 0.2f, new Vector3(0,60,0));
		yield return new WaitForSeconds(1.5f);
		goToPostRaceResult();
	}

	/// <summary>
	/// Setup shared by both paths: hides the buy, coin and diamond panels and shows ContinueLabel;
	/// delayAnimatePauseObj may turn the buy panels back on afterwards.
	/// </summary>
	private void openTimesUp(int currentscore)
	{
		isClick = false;
		if(Player.Instance)
		{
			coinlabel.text = Player.Instance.PlayerCoins.ToString("n0");
			diamondlabel.text = Player.Instance.PlayerDiamond.ToString("n0");
		}
		countView++;
		ContinueLabel.SetActive(true);
		buyObj.SetActive(false);
		coinObj.SetActive(false);
		diamondObj.SetActive(false);
		// Falls back to the built-in label when there is no Game instance or the translation is
		// null or empty.
		string scorestring = "YOUR SCORE:";
		if(Game.Instance)
		{
			scorestring = Game.Instance.GetTranslatedText("continue_screen_label2");
			if(string.IsNullOrEmpty(scorestring))
			{
				scorestring = "YOUR SCORE:";
			}
		}
		scorelabel.text = scorestring + " " + currentscore.ToString("n0");
	}

	/// <summary>
	/// With isExit true it tweens TimeUpLabel in, waits 1.5 s, tweens the continue label and bike
	/// in, waits 0.3 s and starts the countdown. With false it only lays out the screen and
	/// releases isAnimating at once.
	/// </summary>
	public IEnumerator delayAnimatePauseObj(bool isExit)
	{
		
		IxraLiaGameplay gGameplay = IxraLiaGameplay.Instance;
		
		int currentscore = gGameplay.gGameScore;
		
		openTimesUp(currentscore);
		
		if(checkpointLabel)
		{
			checkpointLabel.text = "X"+ContinueInsuranceCount;
		}

		// No free continues left: shows this checkpoint's price (e.g. ordinal 3 gives index 2, 50
		// coins) and hides ContinueLabel, so only the buy panel appears.
		if(ContinueInsuranceCount <= 0)
		{
			int newIndex = gGameplay.gCheckpointOrdinal - 1;
            int continuePrice = ContinuePrices[newIndex];
			int currency = ContinueCurrency[newIndex];
			buyObj.SetActive(true);
			IconObj.SetActive(false);
			
			if(currency == 1)
			{
				coinObj.SetActive(true);
				currencySprite.spriteName = "reward-coin-0";
			}
			else
			{
				diamondObj.SetActive(true);
				currencySprite.spriteName = "reward-diamond-0";
			}
			ContinueLabel.SetActive(false);
			// Resizes the sprite to the native size of the image just chosen.
			currencySprite.MakePixelPerfect();
			currencyLabel.text = continuePrice.ToString();
		}
		
		if(TimeUpLabel.activeSelf)
			TimeUpLabel.transform.localPosition = new Vector3(0,1000,0);
		if(ContinueLabel.activeSelf)
			ContinueLabel.transform.localPosition = new Vector3(0,-2127,0);
		if(Bike.activeSelf)
			Bike.transform.localPosition = new Vector3(0,-2000,0);
		if(!isExit)
			isAnimating = false;
		if(isExit)
		{

			if(TimeUpLabel.activeSelf)
				TweenPosition.Begin(TimeUpLabel, 0.2f, new Vector3(0,214,0));
			
			yield return new WaitForSeconds(1.5f);
			
			if(ContinueLabel.activeSelf)
				TweenPosition.Begin(ContinueLabel, 0.2f, new Vector3(0,-276,0));
			
			if(Bike.activeSelf)
				TweenPosition.Begin(Bike, 0.2f, new Vector3(0,-184,0));
			
			yield return new WaitForSeconds(0.3f);		
			
			StartCoroutine(StartCountDown());
			
			
			isAnimating = false;
		}
	
	}
	
	/// <summary>
	/// Restores full countdown time with a whole second before the next tick; called when sending
	/// the player to the diamond shop.
	/// </summary>
	private void ResetCounter()
	{
		counter = countMax;
		temptimer = 1f;
		countLabel.text = counter.ToString();
	}

	
	/// <summary>
	/// Spends at most one free continue per screen; the clamp keeps the count within 0..3, so a
	/// call at 0 leaves it at 0.
	/// </summary>
	public void LessContinueCount()
	{
		if(isClick)
		{
			return;
		}
		isClick = true;
		ContinueInsuranceCount --;
		ContinueInsuranceCount = Mathf.Clamp(ContinueInsuranceCount, 0, 3);
	}
	
	public void ContinueTimer()
	{
		isStartTimer = true;
	}
	
	/// <summary>
	/// Uses the same price lookup as delayAnimatePauseObj. With enough funds it deducts through
	/// Endpoints (1 for coins, 2 for diamonds) and continues. With too few it stops the countdown
	/// and opens the matching shop. Without a Player instance it continues without charging.
	/// </summary>
	public void buyCheckpoint()
	{
		IxraLiaGameplay gGameplay = IxraLiaGameplay.Instance;
		int newIndex = gGameplay.gCheckpointOrdinal - 1;
         int continuePrice = ContinuePrices[newIndex];
			int currency = ContinueCurrency[newIndex];
		if(currency == 1)
		{
			if(Player.Instance)
			{
				if(Player.Instance.PlayerCoins >= continuePrice)
				{
					Endpoints.Instance.UpdateCurrencyAmount(1, continuePrice, "deduct", null, null);
					
					gameuicontcontroller.OnContinueButtonClicked();
					gameuicontcontroller.HideScreen();
					
					#region IXRALIA STATISTICS
					// Adds the coin price to Store's running total of coins spent on continues;
					// diamond purchases are not added here.
					Store.Instance.continuesCostC += continuePrice;
					#endregion
				}
				else
				{
					isStartTimer = false;
					Menu.Instance.TransitionKeys("CoinShop", TransitionState.In);
				}
			}
			else
			{
				gameuicontcontroller.OnContinueButtonClicked();

				gameuicontcontroller.HideScreen();
			}
		}
		else
		{
			if(Player.Instance)
			{
				if(Player.Instance.PlayerDiamond >= continuePrice)
				{
					Endpoints.Instance.UpdateCurrencyAmount(2, continuePrice, "deduct", null, null);
					gameuicontcontroller.OnContinueButtonClicked();
					gameuicontcontroller.HideScreen();
				}
				else
				{
					isStartTimer = false;
					ResetCounter();
					Menu.Instance.TransitionKeys("DiamondShop", TransitionState.In);
				}
			}
			else
			{
				gameuicontcontroller.OnContinueButtonClicked();
				gameuicontcontroller.HideScreen();
			}
		}
	}
}
