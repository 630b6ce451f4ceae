/*
 * Draws one day's tile in the daily login reward strip from a state number, reward type, day text
 * and amount text. It picks the icon variant and background to match.
 */
using UnityEngine;
using TimeStamper;

public class DailyLoginRewardContainer : MonoBehaviour
{
	public enum RewardState { Received, Locked, Current }
	#region Initialize Reward Container
	[SerializeField]
	UILabel dayLabel;
	[SerializeField]
	UILabel rewardAmount;
	[SerializeField]
	UISprite rewardIcon;
	[SerializeField]
	UISprite rewardbg;
	[SerializeField]
	GameObject checkIcon;
	[SerializeField]
	GameObject rayOfLight;

	/// <summary>
	/// States 0 and 1 draw the same "0" icon variant, while state 2 uses the "1" variant with the
	/// glow box and light ray. Any other value leaves the icon sprite as it was, on a gray box.
	/// </summary>
	public void InitializeRewardContainer(int state, string rewardType, string day, string amount)
	{
		rewardbg.spriteName = "reward-box-gray";
		checkIcon.SetActive(false);
		rayOfLight.SetActive(false);
		dayLabel.text = day;
		rewardAmount.text = amount;
		switch(state)
		{
		case 0:
			rewardIcon.spriteName = (RewardIcon(rewardType) + "0");
			break;
		case 1:
			rewardIcon.spriteName = (RewardIcon(rewardType) + "0");
			break;
		case 2:
			rewardIcon.spriteName = (RewardIcon(rewardType) + "1");
			rewardbg.spriteName = "reward-box-glow";
			rayOfLight.SetActive(true);
			break;
		}
		rewardbg.MakePixelPerfect();
		rewardIcon.MakePixelPerfect();
	}
	/// <summary>
	/// Returns a prefix that gets the variant appended, e.g. "Coins" in state 2 gives
	/// "reward-coin-1" and "race_ticket" in state 0 gives "reward-ticket0". Unknown types yield
	/// just the digit.
	/// </summary>
	string RewardIcon(string rewardType)
	{
		switch (rewardType)
		{
		case "Coins":
			return "reward-coin-";
		case "Diamonds":
			return "reward-diamond-";
		case "race_ticket":
			return "reward-ticket";
		}
		return string.Empty;
	}
	#endregion
}
