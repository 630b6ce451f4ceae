/*
 * Controls one prize card. Setup fills in its prize and reveal timing, and the static events from
 * GachaScreenController flip it between back and front. Picking works only after the controller
 * enables it. OnClick then locks every card and fires the clicked event so the other cards reveal
 * one after another. Later it reveals this card last, moves it to the centre and removes the rest.
 */
using UnityEngine;
using System.Collections;

public class GatchaPitboardItem : MonoBehaviour 
{
	public GachaPrizeType prizeType;
	public int rewardAmount;
	public UISprite sprite;
	public UILabel label;
	public UISprite cardbackground;
	public UISprite backicon;
	public bool isOkToClick = false;
	public GameObject glow;

	private bool isSelected = false;
	public bool IsSelected
	{
		get
		{
			return isSelected;
		} 
		set 
		{
			isSelected = value;
		}
	}

	void Start()
	{
		GachaScreenController.OnClickedAPitboard += HandleOnClickedAPitboard;
		GachaScreenController.OnHideAPitboard += HideItemContent;
		GachaScreenController.OnShowPitboardBackContent += ShowBackContent;
		// Clicks are ignored until EnablePickingOfPitboards sets this.
		isOkToClick = false;
	}

	/// <summary>
	/// Undoes Start's subscriptions; the events are static and outlive the card.
	/// </summary>
	void OnDestroy()
	{
		GachaScreenController.OnClickedAPitboard -= HandleOnClickedAPitboard;
		GachaScreenController.OnHideAPitboard -= HideItemContent;
		GachaScreenController.OnShowPitboardBackContent -= ShowBackContent;
	}


	float count = 0f;
	float cardsCount = 0;
	bool isShow = true;
	public void Setup(GachaPrizeType prizeType, int rewardAmount, string name, float countindex, float numberofcards)
	{
		this.prizeType = prizeType;
		this.rewardAmount = rewardAmount;
		backicon.spriteName = string.Empty;
		count = countindex;
		// Delay after a click before the chosen card reveals itself, set just past the last card's
		// delay: with 5 cards the others reveal by 1.5s and this one at 1.9s.
		cardsCount = (numberofcards * .3f) + .4f;
		SetImageAndLabel ();
	}

	private void SetImageAndLabel()
	{
		switch (prizeType) 
		{
		case GachaPrizeType.COIN: 
			this.sprite.spriteName = "currency-coins";
			break;
		case GachaPrizeType.DIAMOND: 
			this.sprite.spriteName = "currency-diamond";
			break;
		case GachaPrizeType.RACETICKET: 
			this.sprite.spriteName = "currency-ticket";
			break;
		}
		this.label.text = string.Format("{0}x",this.rewardAmount);
	}

	public void OnClick()
	{
		if (!isOkToClick)
			return;
		GetComponent<BoxCollider2D>().enabled = false;
		GachaScreenController.Instance.gachaPitboardController.DisablePickingOfPitboards();
		// Clearing isShow makes this card skip the clicked event's reveal, so only the other cards
		// follow that schedule.
		isShow = false;
		IsSelected = true;
		glow.SetActive(true);
		GachaScreenController.GatchaPitboardItemSelected = this;
		GachaScreenController.TriggerClickedAPitboard();
		ShowBackContent ();
		StartCoroutine (MoveToCenterAndRemoveUnselectedDelay());
		GachaScreenController.Instance.selectAPitboardLabel.gameObject.SetActive(false);
		Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");
	}

	public void ShowBackContent () 
	{
		cardbackground.spriteName = "card-back";
		backicon.gameObject.SetActive (true);
	}

	private void ShowItemContent()
	{
		// Returns early for the clicked card while its own delayed reveal is pending.
		if (!isShow)
			return;
		StartCoroutine (delayShowItemContent());
	}

	IEnumerator delayShowItemContent()
	{
		yield return new WaitForSeconds(count);
		noDelayshowItem ();
	}

	private void noDelayshowItem()
	{
		this.sprite.gameObject.SetActive(true);
		this.label.gameObject.SetActive(true);
		cardbackground.spriteName = "card-front";
		backicon.gameObject.SetActive(false);
	}

	private void HideItemContent()
	{
		this.sprite.gameObject.SetActive(false);
		this.label.gameObject.SetActive(false);
		cardbackground.spriteName = "card-back";
	}

	private void MoveToCenter()
	{
		TweenPosition tp = TweenPosition.Begin (gameObject, .5f, new Vector3(0, 0, 0));
		tp.method = UITweener.Method.EaseInOut;
		tp.SetOnFinished(ShowCollectButton);
	}

	private void ShowCollectButton()
	{
		GachaScreenController.Instance.CollectButton.gameObject.SetActive(true);
		GachaScreenController.Instance.RewardPanel.SetActive(true);
	}

	private void HandleOnClickedAPitboard()
	{
		ShowItemContent();
	}

	IEnumerator MoveToCenterAndRemoveUnselectedDelay()
	{
		// Waits until every other card has revealed, then shows this one.
		yield return new WaitForSeconds(cardsCount);
		isShow = true;
		noDelayshowItem();
		yield return new WaitForSeconds(.8f);
		MoveToCenter();
		// Removal happens as the move starts; the collect button appears when the tween ends.
		GachaScreenController.Instance.gachaPitboardController.RemoveUnSelectedPitboards();
	}
}
