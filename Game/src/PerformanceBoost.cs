/*
 * Holds one set of performance boost values, each a current amount paired with a public maximum,
 * filled from a nested dictionary or left at zero. The dictionary constructor reads the
 * "performance_boosts" sub-dictionary and stores each value through its property. Most properties
 * just read and write a private serialized field. Braking and Acceleration have no setters: each
 * get copies a count from the player's equipped bike into its field and returns it, so those two
 * fields hold data only after a get.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Marks the class for Unity serialization, so both the private [SerializeField] fields and the
/// public Max fields are saved.
/// </summary>
[Serializable]
public class PerformanceBoost : IBikeBoost {
	[SerializeField] int smallBox;
	[SerializeField] int bigBox;
	/// <summary>
	/// Public Max fields have no property wrapper; the constructor assigns them directly and Unity
	/// serializes them because they are public.
	/// </summary>
	public int CheckpointInsuranceMax;
	public int BrakingMax;
	public int AccelerationMax;
	[SerializeField] int perfectScore;
	public int PerfectScoreIncreaseMax;
	public int MinShieldMax;
	public int MaxShieldMax;
	[SerializeField] int extraTime;
	[SerializeField] int checkpointInsurance;
	[SerializeField] int braking;
	[SerializeField] int acceleration;
	[SerializeField] int minshield;
	[SerializeField] int maxshield;
	public int ExtraTimeMax;
	[SerializeField] int combo4x;
	public int Combo4xMax;
	[SerializeField] int combo8x;
	public int Combo8xMax;
	[SerializeField] int smallCheckpoint;
	[SerializeField] int bigCheckpoint;
	[SerializeField] int perfectStart2;
	public int PerfectScore2Max;
	[SerializeField] int perfectStart3;
	public int PerfectScore3Max;
	[SerializeField] int perfectScore2;
	public int PerfectStart2Max;
	[SerializeField] int perfectScore3;
	public int PerfectStart3Max;
	[SerializeField] int combo2x;
	public int Combo2xMax;
	[SerializeField] int combo3x;
	public int Combo3xMax;
	[SerializeField] int raceAcc2x;
	public int RaceAcc2xMax;

	/// <summary>
	/// Leaves every field at zero.
	/// </summary>
	public PerformanceBoost() {}
	/// <summary>
	/// Throws KeyNotFoundException if "performance_boosts" or any listed key is missing, so the
	/// dictionary must hold every key, spelled exactly as written, including spaces.
	/// </summary>
	public PerformanceBoost(Dictionary<string, object> dict) {
		// If the value is not a Dictionary<string, object>, the `as` cast gives null and the first
		// lookup below throws NullReferenceException.
		Dictionary<string, object> perfBoost = dict ["performance_boosts"] as Dictionary<string, object>;
		// Convert.ToInt32 returns 0 for null, throws FormatException for non-numeric strings and
		// rounds doubles to the nearest even integer, so 2.5 becomes 2 and 3.5 becomes 4.
		SmallMysteryBox = Convert.ToInt32 (perfBoost ["SmallMysteryBox"]);
		BigMysteryBox = Convert.ToInt32 (perfBoost ["BigMysteryBox"]);
		CheckpointInsurance = Convert.ToInt32 (perfBoost ["CheckpointInsurance"]);
		CheckpointInsuranceMax = Convert.ToInt32 (perfBoost ["CheckpointInsuranceMax"]);
		BrakingMax = Convert.ToInt32 (perfBoost ["BrakingPercentIncreaseMax"]);
		AccelerationMax = Convert.ToInt32 (perfBoost ["AccelerationPercentIncreaseMax"]);
		PerfectScoreIncrease = Convert.ToInt32 (perfBoost ["PerfectScoreIncrease"]);
		PerfectScoreIncreaseMax = Convert.ToInt32 (perfBoost ["PerfectScoreIncreaseMax"]);
		MinShield = Convert.ToInt32 (perfBoost ["MiniMultiplierShield"]);
		MinShieldMax = Convert.ToInt32 (perfBoost ["MiniMultiplierShieldMax"]);
		MaxShield = Convert.ToInt32 (perfBoost ["MaxiMultiplierShield"]);
		MaxShieldMax = Convert.ToInt32 (perfBoost ["MaxiMultiplierShieldMax"]);
		ExtraTime = Convert.ToInt32 (perfBoost ["ExtraTimeAtRaceStart"]);
		ExtraTimeMax = Convert.ToInt32 (perfBoost ["ExtraTimeAtRaceStartMax"]);
		Combo4x = Convert.ToInt32 (perfBoost ["PerfectStartEarns4Combo"]);
		Combo4xMax = Convert.ToInt32 (perfBoost ["PerfectStartEarns4ComboMax"]);
		Combo8x = Convert.ToInt32 (perfBoost ["PerfectStartEarns8Combo"]);
		Combo8xMax	= Convert.ToInt32 (perfBoost ["PerfectStartEarns8ComboMax"]);
		PerfectScore2 = Convert.ToInt32 (perfBoost ["PerfectsScore2PercentageMore"]);
		PerfectScore2Max = Convert.ToInt32 (perfBoost ["PerfectsScore2PercentageMoreMax"]);
		PerfectScore3 = Convert.ToInt32 (perfBoost ["PerfectsScore3PercentageMore"]);
		PerfectScore3Max = Convert.ToInt32 (perfBoost ["PerfectsScore3PercentageMoreMax"]);
		PerfectStart2 = Convert.ToInt32 (perfBoost ["Plus2secAtRaceStart"]);
		PerfectStart2Max = Convert.ToInt32 (perfBoost ["Plus2secAtRaceStartMax"]);
		PerfectStart3 = Convert.ToInt32 (perfBoost ["Plus3secAtRaceStart"]);
		PerfectStart3Max = Convert.ToInt32 (perfBoost ["Plus3secAtRaceStartMax"]);
		Combo2x = Convert.ToInt32 (perfBoost ["PerfectStartEarns2Combo"]);
		Combo2xMax = Convert.ToInt32 (perfBoost ["PerfectStartEarns2ComboMax"]);
		Combo3x = Convert.ToInt32 (perfBoost ["PerfectStartEarns3Combo"]);
		Combo3xMax = Convert.ToInt32 (perfBoost ["PerfectStartEarns3ComboMax"]);
		RaceAcc2x = Convert.ToInt32 (perfBoost ["2xRaceStartAccuracy"]);
		RaceAcc2xMax = Convert.ToInt32 (perfBoost ["2xRaceStartAccuracyMax"]);
		SmallCheckpoint = Convert.ToInt32 (perfBoost ["SmallBoxCheckpointInsurance"]);
		BigCheckpoint	= Convert.ToInt32 (perfBoost ["BigBoxCheckpoint Insurance"]);
	}

	/// <summary>
	/// These properties pass straight through to their serialized fields, so changing one changes
	/// the saved value.
	/// </summary>
	public int SmallMysteryBox {
		get {
			return smallBox;
		}
		set {
			smallBox = value;
		}
	}

	public int BigMysteryBox {
		get {
			return bigBox;
		}
		set {
			bigBox = value;
		}
	}

	public int PerfectScoreIncrease {
		get {
			return perfectScore;
		}
		set {
			perfectScore = value;
		}
	}

	public int ExtraTime {
		get {
			return extraTime;
		}
		set {
			extraTime = value;
		}
	}

	public int CheckpointInsurance {
		get {
			return checkpointInsurance;
		}
		set {
			checkpointInsurance = value;
		}
	}

	/// <summary>
	/// Braking is never set from the dictionary, and only its maximum is. Each read replaces the
	/// field with the bike's current count.
	/// </summary>
	public int Braking {
		get {
			// Needs Player.Instance, its UserInfo and an equipped bike to be non-null, or the get
			// throws NullReferenceException.
			braking = Player.Instance.UserInfo.equippedBike.BetterBrakingCount;
			return braking;
		}
	}

	/// <summary>
	/// Works like Braking but reads the bike's acceleration count. The constructor stores only
	/// AccelerationMax.
	/// </summary>
	public int Acceleration {
		get {
			acceleration = Player.Instance.UserInfo.equippedBike.BetterAccelCount;
			return acceleration;
		}
	}

	public int MinShield {
		get {
			return minshield;
		}
		set {
			minshield = value;
		}
	}

	public int MaxShield {
		get {
			return maxshield;
		}
		set {
			maxshield = value;
		}
	}


	public int Combo4x {
		get {
			return combo4x;
		}
		set {
			combo4x = value;
		}
	}
		
	public int Combo8x {
		get {
			return combo8x;
		}
		set {
			combo8x = value;
		}
	}

	/// <summary>
	/// SmallCheckpoint and BigCheckpoint have no matching Max field. The constructor fills them
	/// from the two box checkpoint insurance keys.
	/// </summary>
	public int SmallCheckpoint {
		get {
			return smallCheckpoint;
		}
		set {
			smallCheckpoint = value;
		}
	}

	public int BigCheckpoint {
		get {
			return bigCheckpoint;
		}
		set {
			bigCheckpoint = value;
		}
	}

	public int PerfectStart2 {
		get {
			return perfectStart2;
		}
		set {
			perfectStart2 = value;
		}
	}

	public int PerfectStart3 {
		get {
			return perfectStart3;
		}
		set {
			perfectStart3 = value;
		}
	}

	public int PerfectScore2 {
		get {
			return perfectScore2;
		}
		set {
			perfectScore2 = value;
		}
	}

	public int PerfectScore3 {
		get {
			return perfectScore3;
		}
		set {
			perfectScore3 = value;
		}
	}

	public int Combo2x {
		get {
			return combo2x;
		}
		set {
			combo2x = value;
		}
	}

	public int Combo3x {
		get {
			return combo3x;
		}
		set {
			combo3x = value;
		}
	}

	/// <summary>
	/// RaceAcc2x and its max come from the "2xRaceStartAccuracy" keys.
	/// </summary>
	public int RaceAcc2x {
		get {
			return raceAcc2x;
		}
		set {
			raceAcc2x = value;
		}
	}
}
