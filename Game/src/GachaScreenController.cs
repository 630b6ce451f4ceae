/*
 * Holds the gacha screen's shared UI and serves as a static hub: cards subscribe to its three
 * events, and the pitboard controller fires them through the Trigger methods. Awake stores the
 * instance that Instance and GatchaPitboardItemSelected depend on, so neither may be used before
 * then. It also animates the shuffling label's dots and sends the collect request for the chosen
 * card.
 */
using UnityEngine;
using System;

public class GachaScreenController : MonoBehaviour 
{
	private static GachaScreenController instance;
	public GameObject holder;

	//All labels
	public UILabel shufflingLabel;
	public UILabel selectAPitboardLabel;
	public UIButton CollectButton;

	public GameObject RewardPanel;
	public GameObject backButton;

	//processing label
	private int indexCounter;
	private float counter;
	public float maxCounter;
	public float speedCounter;

	//events
	public static event Action OnClickedAPitboard;
	public static event Action OnHideAPitboard;
	public static event Action OnShowPitboardBackContent;


	private GatchaPitboardItem gatchaPitboardItem;
	public GachaPitboardController gachaPitboardController;

	public static GachaScreenController Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Write-only; set by a card's OnClick and read by OnCollectButtonClicked, which needs it set
	/// first.
	/// </summary>
	public static GatchaPitboardItem GatchaPitboardItemSelected
	{
		set
		{
			Instance.gatchaPitboardItem = value;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		holder.SetActive(true);
	}

	public void Hide()
	{
		holder.SetActive(false);
	}

	public void OnBackButtonClicked()
	{
	}

	public void OnCollectButtonClicked()
	{
		Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		// Only a race ticket prize triggers a server update, whose callback closes the processing
		// popup.
		switch (gatchaPitboardItem.prizeType) 
		{
		case GachaPrizeType.COIN:
			break;
		case GachaPrizeType.DIAMOND: 
			break;
		case GachaPrizeType.RACETICKET:
			Singleton<Endpoints>.Instance.UpdateCurrencyAmount(4, gatchaPitboardItem.rewardAmount, "add", 
			                                                   () => {Singleton<Menu>.Instance.ShowProcessingPopup(false);Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");}, null);
			break;
		}
		if (backButton) 
		{
			backButton.SetActive(true);
		}
	}

	public void HideCollectButton()
	{
		CollectButton.gameObject.SetActive(false);
		RewardPanel.SetActive(false);
	}

	public static void TriggerClickedAPitboard()
	{
		// An event with no subscribers is null, as when no cards exist.
		if (OnClickedAPitboard != null) 
		{
			OnClickedAPitboard ();
		}
	}

	public static void TriggerHidePitboard()
	{
		if (OnHideAPitboard != null) 
		{
			OnHideAPitboard ();
		}
	}

	public static void TriggerShowBackPitboard()
	{
		if (OnShowPitboardBackContent != null) 
		{
			OnShowPitboardBackContent ();
		}
	}

	/// <summary>
	/// While the shuffling label is active, counter drops by speedCounter×1000 per second, and each
	/// time it reaches zero indexCounter steps 0→1→2→3→0. With maxCounter 500, speedCounter 1 and
	/// 60 frames per second, that is about 30 frames per step.
	/// </summary>
	void Update()
	{
		if (!shufflingLabel.gameObject.activeSelf)
			return;

		if (counter <= 0) 
		{
			indexCounter ++;
			if (indexCounter > 3) 
			{
				indexCounter = 0;	
			}
			counter = maxCounter;
		}
		else
		{
			counter -= speedCounter * Time.deltaTime * 1000;
		}
	}

	/// <summary>
	/// Maps indexCounter to zero through three trailing dots.
	/// </summary>
	private void HandleProcessingLabel()
	{
		switch (indexCounter) 
		{
		case 0: shufflingLabel.text = "SHUFFLING"; break;
		case 1: shufflingLabel.text = "SHUFFLING."; break;
		case 2: shufflingLabel.text = "SHUFFLING. ."; break;
		case 3: shufflingLabel.text = "SHUFFLING. . ."; break;
		}
	}
}
