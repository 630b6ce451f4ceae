/*
 * Runs a paid lucky-pick round. A coin or diamond button checks the player's balance and deducts
 * the price. It then builds a row of prize cards drawn at random from that currency's prize list.
 * The cards run a chained animation in which each tween's finish callback starts the next step:
 * fan out, gather, swipe off to the right, drop below, then rise back one by one. Shuffle and Swap
 * then call each other through tween callbacks for two rounds, after which picking is enabled. The
 * endpoints, pitboardObj and shuffle fields are shared by all these steps, so
 * PopulateGridWithGachaPitboards must run before any animation method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaPitboardController : MonoBehaviour 
{
	/// <summary>
	/// Number of cards per round; it must not exceed the length of the selected prize list or of
	/// backIconList, since each card takes a distinct index from both.
	/// </summary>
	public int pitboardCount;
	public GachaItemData[] gatchaItemDataCollection;
	public GachaItemData[] gatchaItemDataCollectionA;
	public GachaItemData[] gatchaItemDataCollectionB;
	public Texture[] backIconList;
	/// <summary>
	/// Price deducted per coin round; canBuy accepts a balance equal to it, so 100 coins is enough
	/// at the default price.
	/// </summary>
	[SerializeField] int coinprize = 100;
	[SerializeField] int diamondprize = 100;
	public GameObject gachaPitboardItemPrefab;
	public UIGrid grid;

	public GameObject backButton;

	// For animation use only
	[SerializeField] private UIGrid endpointGrid;
	[SerializeField] private GameObject endpointPrefab;
	[SerializeField] private GameObject[] endpointsObj;
	/// <summary>
	/// Local slot positions computed from temporary objects laid out by endpointGrid; every
	/// animation step indexes into it.
	/// </summary>
	private Vector3[] endpoints;
	[SerializeField] private GameObject[] pitboardObj;

	//For shuffling use only
	public float shuffleCounterMax;	float shuffleCounter;
	/// <summary>
	/// Starting pause between Shuffle calls, restored by ResetValues before each round.
	/// </summary>
	private float shuffleTimeMax = 0.3f, shuffleTime;
	private float shuffleSpeedMax = 0.1f, shuffleSpeed;

	public float shuffleTimeMultiplier;
	public float shuffleSpeedMultiplier;

	private enum typeOfCurrency
	{
		Coins,
		Diamonds,
	}

	[System.Serializable]
	public class GachaItemData
	{
		public GachaPrizeType gatchaPrizeType;
		public int reward;
	}

	/// <summary>
	/// Set by StartGatcha so a second full shuffle round runs before picking; Shuffle clears it
	/// when the first round ends.
	/// </summary>
	private bool isShuffleAgain = true;

	private void Show()
	{
		grid.gameObject.SetActive(true);
	}

	private void Hide()
	{
		grid.gameObject.SetActive(false);
	}

	/// <summary>
	/// Both buttons play the same confirm sound and differ only in the currency they pass on.
	/// </summary>
	public void OnGatchaButtonCoinClicked()
	{
		Singleton<Audio>.Instance.PlayTrack("SFX/Affirmative");
		OnGatchaSetUp (typeOfCurrency.Coins);
	}

	public void OnGatchaButtonDiamondClicked()
	{
		Singleton<Audio>.Instance.PlayTrack("SFX/Affirmative");
		OnGatchaSetUp (typeOfCurrency.Diamonds);
	}

	/// <summary>
	/// Returns true only when the balance for the given currency is at or above its price.
	/// </summary>
	private bool canBuy(typeOfCurrency currencytype)
	{
		bool t = false;
		if (currencytype == typeOfCurrency.Coins) 
		{
			if (Singleton<Player>.Instance.PlayerCoins >= coinprize) 
			{
				t = true;
			} 
			else 
			{
				t = false;
			}
		}

		if (currencytype == typeOfCurrency.Diamonds) 
		{
			if (Singleton<Player>.Instance.PlayerDiamond >= diamondprize) 
			{
				t = true;
			} 
			else 
			{
				t = false;
			}
		}

		return t;
	}

	/// <summary>
	/// Either shows a translated not-enough message and stops, or reports the fee to the server,
	/// deducts the price locally and starts the round.
	/// </summary>
	private void OnGatchaSetUp(typeOfCurrency currencytype)
	{
		bool t = canBuy (currencytype);
		Debug.Log (t);

		if(!t)
		{
			Debug.Log(currencytype.ToString());
			if (currencytype == typeOfCurrency.Coins) 
			{
				Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("not_enough_coins"), string.Empty, null, true, "OK", true, -1);
			} 
			else 
			{
				Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("not_enough_diamonds"), string.Empty, null, true, "OK", true, -1);
			}
			return;
		}
		else
		{
			switch(currencytype)
			{
			case typeOfCurrency.Coins:
				// The result callbacks are null, so the local deduction does not wait on this
				// call.
				Singleton<Endpoints>.Instance.LuckyPickFeeCoins(0, null, null);
				Singleton<Player>.Instance.PlayerCoins-= coinprize;
				Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
				break;
			case typeOfCurrency.Diamonds:
				Singleton<Endpoints>.Instance.LuckyPickFeeDiamonds(0, null, null);
				Singleton<Player>.Instance.PlayerDiamond-= diamondprize;
				Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
				break;
			}

			StartGatcha(currencytype);
		}
	}

	private void StartGatcha(typeOfCurrency currencytype)
	{
		// Reset here so every new round shuffles twice.
		isShuffleAgain = true;
		GachaScreenController.Instance.Hide();
		ResetValues();
		RemovePitboardsOnGrid();
		PopulateGridWithGachaPitboards(currencytype);
		if (backButton) 
		{
			backButton.SetActive(false);
		}
	}

	private void PopulateGridWithGachaPitboards(typeOfCurrency currencytype)
	{
		// Slot positions come from letting endpointGrid lay out one temporary object per card,
		// recording their local positions, then destroying them.
		endpoints = new Vector3[pitboardCount];
		foreach (Transform g in endpointGrid.transform) 
		{
			Destroy(g.gameObject);
		}
		endpointsObj = new GameObject[pitboardCount];
		for (int i = 0; i < pitboardCount; i++) 
		{
			endpointsObj[i] = NGUITools.AddChild(endpointGrid.gameObject, endpointPrefab);
		}
		// Reposition must run before the positions are read, because the grid places its children
		// only when it lays them out.
		endpointGrid.Reposition();
		for (int i = 0; i < pitboardCount; i++)
		{
			endpoints[i] = endpointsObj[i].transform.localPosition;
		}
		foreach (Transform g in endpointGrid.transform) 
		{
			Destroy(g.gameObject);
		}

		// The base collection is kept only if the currency matches neither branch below.
		GachaItemData[] gachaItemList = gatchaItemDataCollection;
		if (currencytype == typeOfCurrency.Coins) 
		{
			gachaItemList = gatchaItemDataCollectionA;
		}

		if (currencytype == typeOfCurrency.Diamonds) 
		{
			gachaItemList = gatchaItemDataCollectionB;
		}
		// Unique indices keep any two cards from showing the same prize entry or back icon.
		List<int> randomGachaItemIndices = GetUniqueRandomNumbers(pitboardCount, gachaItemList.Length);
		List<int> randomBackIconIndices = GetUniqueRandomNumbers(pitboardCount, backIconList.Length);

		pitboardObj = new GameObject[pitboardCount];
		// Grows by 0.3 per card and becomes each card's reveal delay: 0.3s for the first, 0.6s for
		// the second, and so on.
		float countindex = 0;	
		for(int i = 0; i < pitboardCount; i++)
		{
			countindex = countindex + 0.3f;
			pitboardObj[i] = NGUITools.AddChild(grid.gameObject, gachaPitboardItemPrefab);
			GachaItemData gachaItemData = gachaItemList[randomGachaItemIndices[i]];
			pitboardObj[i].GetComponent<GatchaPitboardItem> ().Setup(gachaItemData.gatchaPrizeType, gachaItemData.reward, backIconList [randomBackIconIndices [i]].name, countindex, pitboardCount);
			// Colliders stay off until EnablePickingOfPitboards, and every card starts stacked on
			// the first slot.
			pitboardObj[i].GetComponent<BoxCollider2D>().enabled = false;
			pitboardObj[i].transform.localPosition = endpoints[0];			
		}
		AnimateCardStock (true);
	}

	/// <summary>
	/// Tweens each card over 0.3s to a slot. Forward reverses the order, so with 5 cards card 0
	/// goes to slot 4. Only the last card's tween carries the callback for the next step, so the
	/// chain continues once.
	/// </summary>
	private void AnimateCardStock(bool isForward)
	{
		for (int i = 0; i < pitboardCount; i++) 
		{
			TweenPosition tp;
			if(isForward)
				tp = TweenPosition.Begin (pitboardObj [i], .3f,endpoints [pitboardCount - 1 - i]);
			else
				tp = TweenPosition.Begin (pitboardObj [i], .3f,endpoints [i]);

			tp.method = UITweener.Method.EaseInOut;
			if (i == pitboardCount - 1) 
			{
				tp.SetOnFinished(DelayAnimateCard);
			}
		}
	}

	private void DelayAnimateCard()
	{
		StartCoroutine (AnimateCardExit());
	}

	IEnumerator AnimateCardExit()
	{
		yield return new WaitForSeconds (.75f);
		Singleton<Audio>.Instance.PlayTrack("SFX/MenuAppear");
		for (int i = 0; i < pitboardCount; i++) 
		{
			// All cards gather on the last slot.
			TweenPosition tp = TweenPosition.Begin (pitboardObj [i], .3f, endpoints [pitboardCount - 1]);
			tp.method = UITweener.Method.EaseInOut;
			// Begin reuses the TweenPosition already on the card, so the previous step's finish
			// handler is removed to keep it from firing again.
			tp.RemoveOnFinished(new EventDelegate(DelayAnimateCard));
			if (i == pitboardCount - 1) 
			{
				tp.SetOnFinished(SwipeToExit);
			}
		}
	}

	private void SwipeToExit()
	{
		for (int i = 0; i < pitboardCount; i++) 
		{
			// Moves every card far off to the right.
			TweenPosition tp = TweenPosition.Begin (pitboardObj [i], .3f, new Vector3 (2000, 0, 0));
			tp.method = UITweener.Method.EaseInOut;
			tp.RemoveOnFinished(new EventDelegate(SwipeToExit));
			if (i == pitboardCount - 1) 
			{
				tp.SetOnFinished(PositionDown);
			}
		}
	}

	private void PositionDown()
	{
		for (int i = 0; i < pitboardCount; i++) 
		{
			// Each card drops below its own slot so that the rise in DelayPositionUP goes straight
			// up.
			TweenPosition tp = TweenPosition.Begin (pitboardObj [i], .3f, new Vector3 (endpoints[i].x, -2000, 0));
			tp.method = UITweener.Method.EaseInOut;
			tp.RemoveOnFinished(new EventDelegate(PositionDown));
			if (i == pitboardCount - 1) 
			{
				tp.SetOnFinished(PositionUp);
			}
		}
	}

	private void PositionUp()
	{
		// Cards show their backs and hide prize content before rising, so prizes stay hidden
		// during shuffling.
		GachaScreenController.TriggerShowBackPitboard ();
		GachaScreenController.TriggerHidePitboard ();
		StartCoroutine (DelayPositionUP());
	}

	private IEnumerator DelayPositionUP()
	{
		for (int i = 0; i < pitboardCount; i++) 
		{
			TweenPosition tp = TweenPosition.Begin (pitboardObj [i], .3f, endpoints [i]);
			tp.method = UITweener.Method.EaseInOut;
			tp.RemoveOnFinished(new EventDelegate(PositionUp));
			// Cards rise one at a time, 0.3s apart, with a swipe sound after each.
			yield return new WaitForSeconds(.3f);
			Singleton<Audio>.Instance.PlayTrack("SFX/Swipe");
		}
		StartCoroutine (ShuffleStartDelay());
	}

	public void EnablePickingOfPitboards()
	{
		// GetComponentsInChildren returns only active children by default, so only active cards
		// are enabled.
		BoxCollider2D[] boxCollider2DList = grid.GetComponentsInChildren<BoxCollider2D>();
		foreach (BoxCollider2D boxColliders in boxCollider2DList)
		{
			boxColliders.GetComponent<BoxCollider2D>().enabled = true;
			boxColliders.gameObject.GetComponent<GatchaPitboardItem>().isOkToClick = true;
		}

		GachaScreenController.TriggerShowBackPitboard();
	}

	public void DisablePickingOfPitboards()
	{
		BoxCollider2D[] boxCollider2DList = grid.GetComponentsInChildren<BoxCollider2D>();
		foreach (BoxCollider2D boxColliders in boxCollider2DList)
		{
			boxColliders.GetComponent<BoxCollider2D>().enabled = false;
			boxColliders.gameObject.GetComponent<GatchaPitboardItem>().isOkToClick = false;
		}
	}

	public void RemovePitboardsOnGrid()
	{
		foreach (Transform g in grid.transform) 
		{
			Destroy(g.gameObject);
		}
	}

	/// <summary>
	/// Keeps only the card whose IsSelected was set by its OnClick.
	/// </summary>
	public void RemoveUnSelectedPitboards()
	{
		GatchaPitboardItem[] gatchaPitboardItemList = grid.GetComponentsInChildren<GatchaPitboardItem>();
		foreach (GatchaPitboardItem gItem in gatchaPitboardItemList)
		{
			if(!gItem.IsSelected)
				Destroy(gItem.gameObject);
		}
	}

	/// <summary>
	/// Draws values in [0, range) and retries duplicates until count distinct values are gathered.
	/// Count must not exceed range, because the loop ends only when the list reaches count. With
	/// count equal to range, the result is a random ordering of every index.
	/// </summary>
	private List<int> GetUniqueRandomNumbers(int count, int range)
	{
		List<int> randomNumbersList = new List<int> ();
		do
		{
			int randomNumber = Random.Range(0, range);
			bool isUnique = true;
			foreach(int numberInList in randomNumbersList)
			{
				if(randomNumber == numberInList)
				{
					isUnique = false;
				}
			}
			if(isUnique)
			{
				randomNumbersList.Add(randomNumber);
			}
		}
		while(randomNumbersList.Count < count);
		return randomNumbersList;
	}

	private void ResetValues()
	{
		shuffleCounter = shuffleCounterMax;
		shuffleTime = shuffleTimeMax;
		shuffleSpeed = shuffleSpeedMax;
	}

	private IEnumerator ShuffleStartDelay()
	{
		yield return new WaitForSeconds(.5f);
		StartCoroutine(Shuffle());
	}

	/// <summary>
	/// Waits shuffleTime, shortens the next wait, then either swaps again or ends the round. With
	/// shuffleCounterMax 3, the counter goes 3→2 and 2→1 with a swap each, and 1→0 ends the round:
	/// 2 swaps per round, 4 in total.
	/// </summary>
	private IEnumerator Shuffle()
	{
		yield return new WaitForSeconds(shuffleTime);
		shuffleTime -= .01f * shuffleTimeMultiplier;
		shuffleSpeed -= .01f * shuffleSpeedMultiplier;
		// Below 0.1s the pause drops straight to 0.005s instead of shrinking further.
		if (shuffleTime < .1f)
			shuffleTime = .005f;
		// shuffleSpeed starts at 0.1, so after any non-negative decrement it is below 0.15 and set
		// back to 0.1.
		if (shuffleSpeed < .15)
			shuffleSpeed = .1f;

		// True only on a round's first call, right after ResetValues, so prize content is hidden
		// once per round.
		if (shuffleCounter >= shuffleCounterMax)
			GachaScreenController.TriggerHidePitboard ();

		shuffleCounter--;
		if (shuffleCounter > 0) 
		{
			Swap ();
			// Swap's last tween restarts Shuffle, so this coroutine ends here.
			yield break;
		}
		else 
		{
			if (isShuffleAgain) 
			{
				isShuffleAgain = false;
				ResetValues();
				StartCoroutine(Shuffle());
				yield break;
			}
			else
			{
				// After the second round, the labels switch and the cards become clickable.
				GachaScreenController.Instance.shufflingLabel.gameObject.SetActive(false);
				GachaScreenController.Instance.selectAPitboardLabel.gameObject.SetActive(true);
				EnablePickingOfPitboards();
			}
		}
	}

	/// <summary>
	/// Moves the child at randomIndices[i] to the position child i held, so the cards trade places
	/// in a random permutation. It assumes the grid holds exactly pitboardCount children, and all
	/// positions are read before any tween starts.
	/// </summary>
	private void Swap()
	{
		List<Transform> gridChildren = new List<Transform>();
		foreach (Transform trans in grid.transform)
		{
			gridChildren.Add(trans);
		}
		List<int> randomIndices = GetUniqueRandomNumbers(gridChildren.Count, pitboardCount);
		
		List<Vector3> positions = new List<Vector3>();
		for(int i = 0; i < pitboardCount; i++)
		{
			positions.Add(gridChildren[i].localPosition);
		}
		for(int i = 0; i < pitboardCount; i++)
		{
			TweenPosition tp = TweenPosition.Begin(gridChildren[randomIndices[i]].gameObject, shuffleSpeed, positions[i]);
			if(i == pitboardCount - 1)
			{
				// Only the last tween continues the Shuffle loop.
				tp.SetOnFinished(HandleOnDoneShuffling);
			}
		}
		Singleton<Audio>.Instance.PlayTrack("SFX/Swipe");
	}

	private void HandleOnDoneShuffling()
	{
		StartCoroutine(Shuffle());
	}
}
