/*
 * Fills the upgrade purchase popup for the upgrade held in Store.selectedUpgrade. TransitionIn
 * maps the upgrade name to one of seven cases and sets the title. It then compares the equipped
 * bike's stat with its maximum to pick a layout. MaxedStatsSetup shows centred level text with no
 * price buttons; SetUpBuyStat shows before and after levels with price buttons. Staff upgrades
 * also show a portrait and a level line with a percentage, and icon, price and currency are set
 * last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarageBuyStat : IxraLiaPopup, IMenuTransition
{
	// NOTES: Buying_Stat_Welcome_1280 -> Container -> Header
	[SerializeField]
	protected UILabel TitleLabel;
	// NOTES: Buying_Stat_Welcome_1280 -> Container -> Sprite_Icon
	[SerializeField]
	protected UISprite BuyStatIcon;

	// NOTES: Buying_Stat_Welcome_1280 -> Container -> Table -> Normal_Pt_2 -> Label_Before|After
	[SerializeField]
	protected UILabel CurrentLabel;
	[SerializeField]
	protected UILabel LeftLowerLabel;

	[SerializeField]
	protected UILabel AfterUpgradeLabel;
	[SerializeField]
	protected UILabel RightLowerLabel;

	// NOTES: Buying_Stat_Welcome_1280 -> Container -> Container_Asset -> Label and Sprite
	[SerializeField]
	protected UILabel CostLabel;
	[SerializeField]
	protected UISprite CostSprite;

	/// <summary>
	/// Staff portraits. TransitionIn hides all five, then shows index 3 for Team Manager and 0, 1,
	/// 2 for Chief Engineer, Personal Trainer and Publicist.
	/// </summary>
	[SerializeField]
	private GameObject[] personel;
	/// <summary>
	/// Description texts used in staff level lines, indexed 0 to 3 by staff type. The payments
	/// labels hold per-level Team Manager percentages, which are read with float.Parse.
	/// </summary>
	[SerializeField]
	private UILabel[] teamManagers;
	[SerializeField]
	private UILabel[] teamManagersPayments;

	[SerializeField]
	private UILabel CenteredMaxHeader;
	[SerializeField]
	private UILabel CenteredMaxLabel;

	[SerializeField]
	private GameObject PriceButtons;

	/// <summary>
	/// Translated "label_more" text appended to each staff level line.
	/// </summary>
	private string MoreLabel;

	/// <summary>
	/// Static and built on first use, so all instances share one name-to-case table.
	/// </summary>
	private static Dictionary<string, int> statName_to_statIndex;

	public override void TransitionIn(Action callback = null)
	{
		base.TransitionIn(callback);

		personel[0].SetActive(false);
		personel[1].SetActive(false);
		personel[2].SetActive(false);
		personel[3].SetActive(false);
		personel[4].SetActive(false);

		SelectedUpgrade selectedUpgrade = Singleton<Store>.Instance.selectedUpgrade;

		// Setup labels here
		string before = selectedUpgrade.beforeUpgrade;
		// Levels arrive as strings, and int.Parse below throws if either is not an integer. Every
		// upgrade shown here therefore needs numeric before and after values, even when its case
		// ignores the percentages.
		string after = selectedUpgrade.afterUpgrade;

		// Teamwork
		float chief = 10 * (int.Parse(before));
		// Staff percentages derive from the level: Chief Engineer and Publicist get 10% per level,
		// Personal Trainer 5%. A level 3 to 4 upgrade gives 30% to 40%, or 15% to 20%.
		float next_chief = 10 * (int.Parse(after));

		float prof = 5 * (int.Parse(before));
		float next_prof = 5 * (int.Parse(after));

		float publicity = 10 * (int.Parse(before));
		float next_publicity = 10 * (int.Parse(after));
		
		MoreLabel = Singleton<Game>.Instance.GetTranslatedText("label_more");

		string statName = selectedUpgrade.upgradeName;
		// A null name, or one not in the table, skips the title and layout setup; icon and price
		// are still set below.
		if ( statName != null )
		{
			if ( statName_to_statIndex == null )
			{
				statName_to_statIndex = new Dictionary<string, int>(7)
				{
					{ "Braking", 0 },
					{ "Acceleration", 1 },
					{ "Handling", 2 },
					{ "Team Manager", 3 },
					{ "Chief Engineer", 4 },
					{ "Personal Trainer", 5 },
					{ "Publicist", 6 }
				};
			}

			int stat;
			if ( (statName_to_statIndex.TryGetValue(statName, out stat)) )
			{
				switch ( stat )
				{
					case 0:
						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_topspeed_caption");
						// The maxed layout is chosen only when the stat equals its maximum; any
						// other value gets the buy layout.
						if (Singleton<Bikes>.Instance.equippedBike.Braking == Singleton<Bikes>.Instance.equippedBike.MaxBraking)
						{
							MaxedStatsSetup(before);
						}
						else if (Singleton<Bikes>.Instance.equippedBike.Braking != Singleton<Bikes>.Instance.equippedBike.MaxBraking)
						{
							SetUpBuyStat(before, after);
						}

						break;

					case 1:
						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_acceleration_caption");
						if (Singleton<Bikes>.Instance.equippedBike.Acceleration == Singleton<Bikes>.Instance.equippedBike.MaxAcceleration)
						{
							MaxedStatsSetup(before);
						}
						else if (Singleton<Bikes>.Instance.equippedBike.Acceleration != Singleton<Bikes>.Instance.equippedBike.MaxAcceleration)
						{
							SetUpBuyStat(before, after);
						}

						break;

					case 2:
						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_handling_caption");
						if (Singleton<Bikes>.Instance.equippedBike.Handling == Singleton<Bikes>.Instance.equippedBike.MaxHandling)
						{
							MaxedStatsSetup(before);
						}
						else if (Singleton<Bikes>.Instance.equippedBike.Handling != Singleton<Bikes>.Instance.equippedBike.MaxHandling)
						{
							SetUpBuyStat(before, after);
						}

						break;

					case 3:
						personel[3].SetActive(true);

						// Team Manager percentages come from the payments labels at index level
						// minus 1: before 2 and after 3 read entries 1 and 2. The buy layout
						// applies only when before is at most 4, which keeps after minus 1 within
						// index 4; the maxed layout reads index 4.
						int after_next_team = int.Parse(after) - 1;
						int curr_next_team = int.Parse(before) - 1;

						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_teammanager_caption");
						if (Singleton<Bikes>.Instance.equippedBike.GeneralManager == Singleton<Bikes>.Instance.equippedBike.MaxGeneralManager)
						{
							MaxedStatsSetup(before, float.Parse(teamManagersPayments[4].text), 0, "Team Manager");
						}
						else if (Singleton<Bikes>.Instance.equippedBike.GeneralManager != Singleton<Bikes>.Instance.equippedBike.MaxGeneralManager && int.Parse(before) <= 4)
						{
							SetUpBuyStat(before, after, float.Parse(teamManagersPayments[curr_next_team].text), float.Parse(teamManagersPayments[after_next_team].text), 0, "Team Manager");
						}

						break;

					case 4:
						personel[0].SetActive(true);

						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_chiefengineer_caption");
						if (Singleton<Bikes>.Instance.equippedBike.HeadMechanic == Singleton<Bikes>.Instance.equippedBike.MaxHeadMechanic)
						{
							MaxedStatsSetup(before, chief, 1, "Chief Engineer");
						}
						else if (Singleton<Bikes>.Instance.equippedBike.HeadMechanic != Singleton<Bikes>.Instance.equippedBike.MaxHeadMechanic)
						{
							SetUpBuyStat(before, after, chief, next_chief, 1, "Chief Engineer");
						}

						break;

					case 5:
						personel[1].SetActive(true);

						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_personneltrainer_caption");
						if (Singleton<Bikes>.Instance.equippedBike.PersonalTrainer == Singleton<Bikes>.Instance.equippedBike.MaxPersonalTrainer)
						{
							MaxedStatsSetup(before, prof, 2, "Personal Trainer");
						}
						else if (Singleton<Bikes>.Instance.equippedBike.PersonalTrainer != Singleton<Bikes>.Instance.equippedBike.MaxPersonalTrainer)
						{
							SetUpBuyStat(before, after, prof, next_prof, 2, "Personal Trainer");
						}

						break;

					case 6:
						personel[2].SetActive(true);

						TitleLabel.text = Singleton<Game>.Instance.GetTranslatedText("upgrade_publicitymanager_caption");
						if (Singleton<Bikes>.Instance.equippedBike.Publicist == Singleton<Bikes>.Instance.equippedBike.MaxPublicist)
						{
							MaxedStatsSetup(before, publicity, 3, "Publicist");
						}
						else if (Singleton<Bikes>.Instance.equippedBike.Publicist != Singleton<Bikes>.Instance.equippedBike.MaxPublicist)
						{
							SetUpBuyStat(before, after, publicity, next_publicity, 3, "Publicist");
						}

						break;
				}
			}
		}

		BuyStatIcon.spriteName = selectedUpgrade.upgradeImage;
		// Concatenating string.Empty turns the price into its text form.
		CostLabel.text = selectedUpgrade.upgradePrice + string.Empty;
		CostSprite.spriteName = selectedUpgrade.upgradeCurrency;
	}

	/// <summary>
	/// Maxed layout plus one staff line. For a level 3 Chief Engineer, the label shows "Lv.3:",
	/// then on the next line the teamManagers[1] text, "30% " and MoreLabel.
	/// </summary>
	private void MaxedStatsSetup(string before, float beforePercent, int teamManager, string stat)
	{
		MaxedStatsSetup(before);
		// NOTES: Format... "Lv.1: Productivity 115% MoreDetails..."
		CenteredMaxLabel.text = "Lv." + before + ":\n" + teamManagers[teamManager].text + " " + beforePercent + "% " + MoreLabel;
	}

	/// <summary>
	/// Turns on the centred header and label, turns off the before/after and lower labels, and
	/// hides the price buttons; the centred label shows only the level.
	/// </summary>
	private void MaxedStatsSetup(string before)
	{
		CenteredMaxHeader.GetComponent<UILabel>().enabled = true;
		CenteredMaxLabel.GetComponent<UILabel>().enabled = true;
		CurrentLabel.GetComponent<UILabel>().enabled = false;
		AfterUpgradeLabel.GetComponent<UILabel>().enabled = false;
		LeftLowerLabel.GetComponent<UILabel>().enabled = false;
		RightLowerLabel.GetComponent<UILabel>().enabled = false;
		PriceButtons.SetActive(false);

		CenteredMaxLabel.text = "Lv." + before;
	}

	/// <summary>
	/// Mirror of MaxedStatsSetup: enables the before/after labels, disables the centred ones and
	/// shows the price buttons. The lower labels get the plain levels, which the staff overload
	/// then replaces.
	/// </summary>
	private void SetUpBuyStat(string before, string after)
	{
		CurrentLabel.GetComponent<UILabel>().enabled = true;
		AfterUpgradeLabel.GetComponent<UILabel>().enabled = true;
		CenteredMaxHeader.GetComponent<UILabel>().enabled = false;
		CenteredMaxLabel.GetComponent<UILabel>().enabled = false;
		LeftLowerLabel.GetComponent<UILabel>().enabled = true;
		RightLowerLabel.GetComponent<UILabel>().enabled = true;
		PriceButtons.SetActive(true);

		LeftLowerLabel.text = "Lv." + before;
		RightLowerLabel.text = "Lv." + after;
	}

	/// <summary>
	/// Builds both lower labels in the same "Lv.N:" format as the maxed staff line, using the
	/// before and after percentages.
	/// </summary>
	private void SetUpBuyStat(string before, string after, float beforePercent, float afterPercent, int teamManager, string stat)
	{
		// NOTES: Calls and sets up logically simpler SetUpBuyStat
		SetUpBuyStat(before, after);

		LeftLowerLabel.text = "Lv." + before + ":\n" + teamManagers[teamManager].text + " " + beforePercent + "% " + MoreLabel;
		RightLowerLabel.text = "Lv." + after + ":\n" + teamManagers[teamManager].text + " " + afterPercent + "% " + MoreLabel;
	}
}
