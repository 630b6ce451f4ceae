/*
 * Shows a level-up popup: SetUpLevelUp writes the new level into the captions, computes a bonus
 * for crossing a multiple of ten, and shows or hides the bonus objects to match. The callback it
 * receives is stored and run only by Close, so SetUpLevelUp must come first for that callback to
 * fire.
 */
using System;
using UnityEngine;

public class LevelUpController : IxraLiaPopup
{
	[SerializeField] private UILabel LevelUpTitleLabel;
	[SerializeField] private UILabel LevelUpContentLabel;
	[SerializeField] private UILabel BonusLabel;
	[SerializeField] private UILabel[] LevelUpContentCaption;
	[SerializeField] private GameObject[] goBonusObj;

	int level;
	int bonus;

	Action storecallback;

	public override void TransitionIn (Action callback = null)
	{
		base.TransitionIn (callback);
	}
	
	public override void TransitionOut (Action callback = null)
	{
		base.TransitionOut (callback);
	}

	public void SetUpLevelUp(int oldLvl, int lvl, Action callback = null)
	{	
		storecallback = callback;

		level = lvl;

		bonus = 10;

		LevelUpTitleLabel.text = "LEVEL UP!";
		LevelUpContentLabel.text = Singleton<Game>.Instance.TranslateString("level_up_caption1") +" "+ level + "!\n" + Singleton<Game>.Instance.TranslateString("level_up_caption2");

		// Starting at zero means a level-up inside the same tier of ten, such as 21→25, shows no
		// bonus.
		bonus = 0;

		// Integer division, so a bonus is paid only when a multiple of ten is crossed. For example
		// 19→20 gives 20 and 49→51 gives 50. Tiers 6 and 8 give 40, and 69→70 is capped at 50.
		int oldDiv = oldLvl / 10;
		int newDiv = lvl / 10;

		if(newDiv > oldDiv){
			if(newDiv == 6 || newDiv == 8){
				bonus = 40;
			}else{
				bonus = Math.Min((newDiv * 10), 50);	
			}
		}

		// Only this one call is guarded by the ticket check, and both of its callback arguments
		// are null.
		if(Singleton<Player>.Instance.PlayerRaceTickets < 5)
		Singleton<Endpoints>.Instance.UpdateCurrencyAmount(4,Singleton<Player>.Instance.PlayerRaceTicketsTotal,"add",null,null);

		if(bonus > 0){
			BonusLabel.text = Singleton<Game>.Instance.TranslateString("bonus_reward") + " " + bonus;
			ShowBonus(true);
		}else{
			ShowBonus(false);
		}
	}

	/// <summary>
	/// Toggles every bonus object together.
	/// </summary>
	void ShowBonus(bool isShow){
		for(int i = 0; i < goBonusObj.Length; i++){
			goBonusObj[i].SetActive(isShow);
		}
	}

	public void Close(){
		// The stored callback runs before the popup transitions out.
		if(storecallback != null)
			storecallback();

			// This runs whether or not a callback was stored.
			Singleton<Menu>.Instance.TransitionKeys("LevelUpPopUp", TransitionState.Out);
	}

}
