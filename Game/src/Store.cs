/*
 * Keeps the game's catalogue of performance boosts and mystery boxes and tracks how many of each
 * the player holds. Awake parses the serialized upgrade-price JSON into upgradeStat and then fills
 * compulsivePurch, which the other methods search by id or by box. A mystery box draws a weighted
 * random prize from the entries tied to it. Awards and consumption change the count field of
 * entries and report to the server through Endpoints. GetBoostsPipeDelimited turns the held boosts
 * into an id list that ConsumeAllBoostsClientSide later decrements, while the consumption paths
 * add spent prices to compulsivesCostC and compulsivesCostD.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A Singleton&lt;Store&gt;, so other code reaches it through Store.Instance, and the methods here
/// reach their own lists the same way.
/// </summary>
public class Store:Singleton<Store> {

	//stats
	const int MAX_MYSTERY_BOXES = 8;
	public List <ItemInfo> coinItems = new List <ItemInfo>();
	public List <ItemInfo> diamondItems = new List <ItemInfo>();

	/// <summary>
	/// Holds every boost, box and box prize, filled by InitializeCompulsives. Ids are the Const
	/// values below. Lookups use List.Find, which returns null for an id that is not present.
	/// </summary>
	public List <CompulsivePurchase> compulsivePurch = new List <CompulsivePurchase>();
	/// <summary>
	/// Holds one UpgradeStat per stat key parsed in Awake. RetrieveStatCode and the acceleration
	/// and braking consumers look up prices here by statName.
	/// </summary>
	public List <UpgradeStat> upgradeStat = new List <UpgradeStat>();

	public SelectedUpgrade selectedUpgrade;

	// link the props of Compulsive Purchase 
	public delegate void CompulsiveItemsRelations(string name);
	public static event CompulsiveItemsRelations compulsiveItemsRelations;

	/// <summary>
	/// JSON object text set through Unity serialization. Each key read in Awake must map to a list
	/// of objects with code, currency and amount fields, or the UpgradeStat constructor fails.
	/// </summary>
	[SerializeField] string upgradeStatStr;

	//mystery box consts
	public const int BigMysteryBoxConst = 13;
	/// <summary>
	/// Each id here is also the key of its entry in compulsivePurch. Every value must stay unique,
	/// because each lookup takes the first entry whose id matches.
	/// </summary>
	public const int SmallMysteryBoxConst = 12;
	
	/// <summary>
	/// These are the prizes of the big box: four entries, each given draw weight 1 in
	/// InitializeCompulsives.
	/// </summary>
	public const int Plus3secAtRaceStartConst = 21;
	public const int PerfectsScore3PercentageMoreConst = 20;
	public const int BigBoxCheckpointInsuranceConst = 24;
	public const int PerfectStartEarns3ComboConst = 18;
	
	/// <summary>
	/// These are the prizes of the small box, likewise four entries of weight 1.
	/// </summary>
	public const int Plus2secAtRaceStartConst = 22;
	public const int PerfectsScore2PercentageMoreConst = 19;
	public const int SmallBoxCheckpointInsuranceConst = 23;
	public const int PerfectStartEarns2ComboConst = 17;
	
	/// <summary>
	/// These boosts are sold directly, outside any box, and all use coins.
	/// </summary>
	public const int TwoXRaceStartAccuracyConst = 26;
	public const int PerfectStartEarns4ComboConst = 11;
	public const int PerfectStartEarns8ComboConst = 10;
	public const int ExtraTimeAtRaceStartConst = 14;
	public const int MaxiMultiplierShieldConst = 9;
	public const int MiniMultiplierShieldConst = 8;
	public const int PerfectScoreIncreaseConst = 15;
	public const int CheckpointInsuranceConst = 25;
	public const int Bet12thConst = 37;
	public const int Bet8thConst = 38;
	public const int Bet5thConst = 39;
	public const int Bet3rdConst = 40;
	public const int ComboInsuranceConst = 41;
	
	//Q-Positions
	public const int QPosRookieConst = 42;
	/// <summary>
	/// These are the prize rows of the rookie qualifying-position box. GetBoostsPipeDelimited sends
	/// them only when the equipped bike's Category is Open.
	/// </summary>
	public const int QPosRookie_Row1Const = 43;
	public const int QPosRookie_Row2Const = 44;
	public const int QPosRookie_Row3Const = 45;
	public const int QPosRookie_Row4Const = 46;
	public const int QPosConst = 47;
	/// <summary>
	/// These are the prize rows of the regular qualifying-position box, sent for any bike category
	/// other than Open.
	/// </summary>
	public const int QPos_Row1Const = 48;
	public const int QPos_Row2Const = 49;
	public const int QPos_Row3Const = 50;
	public const int QPos_Row4Const = 51;
	public const int QPos_Row5Const = 52;
	public const int QPos_Row6Const = 53;
	public const int QPos_Row7Const = 54;
	
	//D box
	public const int DiamondMysteryBoxConst = 55;
	/// <summary>
	/// These are the prizes of the diamond box. Its three qualifying-position rows are checked for
	/// every bike category.
	/// </summary>
	public const int DBoxQPos_Row1Const = 56;
	public const int DBoxQPos_Row2Const = 57;
	public const int DBoxQPos_Row4Const = 58;
	public const int DBoxComboShield150Const = 59;
	public const int DBoxComboShield100Const = 60;
	public const int DBoxComboShield50Const = 61;
	public const int DBoxComboInsuranceConst = 62;
	/// <summary>
	/// The track prize ids below run without gaps from 64 to 81. RandomBoxItem computes a track's
	/// id as an offset from QATARConst, so the ids must stay contiguous and follow the order the
	/// race-order index counts in.
	/// </summary>
	public const int TrackSelectMysteryBoxConst = 63;
	
	//mystery box track selection consts
	public const int QATARConst = 64;
	public const int ARGENTINAConst = 65;
	public const int AUSTINConst = 66;
	public const int JEREZConst = 67;
	public const int LEMANSConst = 68;
	public const int MUGELLOConst = 69;
	public const int CATALUNYAConst = 70;
	public const int ASSENConst = 71;
	public const int SACHSENRINGConst = 72;
	public const int SPIELBERGConst = 73;
	public const int BRNOConst = 74;
	public const int SILVERSTONEConst = 75;
	public const int SANMARINOConst = 76;
	public const int ARAGONConst = 77;
	public const int MOTEGIConst = 78;
	public const int PHILLIPISLANDConst = 79;
	public const int SEPANGConst = 80;
	public const int VALENCIAConst = 81;

	/// <summary>
	/// These boosts are priced in diamonds. The first two share their code with the upgrade stats
	/// of the same name loaded in Awake.
	/// </summary>
	public const int AccelerationPercentIncreaseConst = 6;
	public const int BrakingPercentIncreaseConst = 5;
	public const int TrainerPercentIncreaseConst = 82;

	/// <summary>
	/// Counts draws per box since the last ClearBoxTries, indexed by the BoxId value. BoxId has
	/// seven members, so indices 0 to 6 fit within the eight slots.
	/// </summary>
	public int[] BoxTries = new int[MAX_MYSTERY_BOXES];

	/// <summary>
	/// Running totals of the prices charged for consumed boosts, in coins and diamonds.
	/// UpdateCompulsiveCost and the acceleration and braking consumers add to them.
	/// </summary>
	public int compulsivesCostC=0;
	public int compulsivesCostD=0;
	/// <summary>
	/// Reset to 0 in ConsumeAllBoostsClientSide. No other method in this class writes it.
	/// </summary>
	public int continuesCostC=0;

	void Awake()
	{
		// Turns the serialized text into a JSON object and then into the string-keyed dictionary
		// from which each UpgradeStat constructor reads one key.
		object list = WwwHandler.ConvertStringToJson(upgradeStatStr);
		Dictionary<string,object> dict = WwwHandler.ConvertJsonToDict(list);
		
		// Every key listed must be present in the JSON. A missing one throws from the dictionary
		// indexer in the UpgradeStat constructor and stops Awake before the catalogue is built.
		upgradeStat.Add(new UpgradeStat("speed", dict));
		upgradeStat.Add(new UpgradeStat("handling", dict));
		upgradeStat.Add(new UpgradeStat("acceleration", dict));
		upgradeStat.Add(new UpgradeStat("personal_trainer", dict));
		upgradeStat.Add(new UpgradeStat("head_mechanic", dict));
		upgradeStat.Add(new UpgradeStat("general_manager", dict));
		upgradeStat.Add(new UpgradeStat("publicist", dict));
		upgradeStat.Add(new UpgradeStat("BrakingPercentIncrease", dict));
		upgradeStat.Add(new UpgradeStat("AccelerationPercentIncrease", dict));

		InitializeCompulsives();
	}

	/// <summary>
	/// Arguments run in this order: id, maxStock, price, the box this entry opens, the box this
	/// entry is a prize of, draw weight, currency and code. A box entry carries its own BoxId in
	/// the first box slot. A prize carries it in the second slot along with a weight. Entries with
	/// None in both slots are sold on their own. Every count starts at 0.
	/// </summary>
	void InitializeCompulsives()
	{
		//track box
		CompulsivePurchase.BoxId nb = CompulsivePurchase.BoxId.None;

		//mystery boxes
		CompulsivePurchase.BoxId bb = CompulsivePurchase.BoxId.BigBox;
		CompulsivePurchase.BoxId sb = CompulsivePurchase.BoxId.SmallBox;
		CompulsivePurchase.BoxId qpb = CompulsivePurchase.BoxId.QualPosBox;
		CompulsivePurchase.BoxId qpbr = CompulsivePurchase.BoxId.QualPosBoxRookie;
		CompulsivePurchase.BoxId db = CompulsivePurchase.BoxId.DiamondBox;
		CompulsivePurchase.BoxId tsb = CompulsivePurchase.BoxId.TrackSelectBox;

		//mystery box
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (BigMysteryBoxConst,0,800, bb, nb, 0,"Coins","BigMysteryBox"));
		// The boxes cost 800 and 400 coins. Their weight of 0 is never read, because a box entry
		// belongs to no box and so never takes part in a draw.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SmallMysteryBoxConst,0,400, sb, nb, 0,"Coins","SmallMysteryBox"));

		//big and normal mystery
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Plus3secAtRaceStartConst,99,800, nb, bb, 1,"Coins","Plus3secAtRaceStart"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectsScore3PercentageMoreConst,99,800, nb, bb, 1,"Coins","PerfectsScore3PercentageMore"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (BigBoxCheckpointInsuranceConst,99,800, nb, bb, 1,"Coins","BigBoxCheckpointInsurance"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectStartEarns3ComboConst,99,800, nb, bb, 1,"Coins","PerfectStartEarns3Combo"));
		
		//normal mystery box
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Plus2secAtRaceStartConst,99,300, nb, sb, 1,"Coins","Plus2secAtRaceStart"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectsScore2PercentageMoreConst,99,400, nb, sb, 1,"Coins","PerfectsScore2PercentageMore"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SmallBoxCheckpointInsuranceConst,99,400, nb, sb, 1,"Coins","SmallBoxCheckpointInsurance"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectStartEarns2ComboConst,99,400, nb, sb, 1,"Coins","PerfectStartEarns2Combo"));

		//display
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (TwoXRaceStartAccuracyConst,99,1000, nb, nb, 0,"Coins","2xRaceStartAccuracy"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectStartEarns4ComboConst,99,700, nb, nb, 0,"Coins","PerfectStartEarns4Combo"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectStartEarns8ComboConst,99,1200, nb, nb, 0,"Coins","PerfectStartEarns8Combo"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (ExtraTimeAtRaceStartConst,99,300, nb, nb, 0,"Coins","ExtraTimeAtRaceStart"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (MaxiMultiplierShieldConst,99,4900, nb, nb, 0,"Coins","MaxiMultiplierShield"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (MiniMultiplierShieldConst,99,1900, nb, nb, 0,"Coins","MiniMultiplierShield"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PerfectScoreIncreaseConst,99,600, nb, nb, 0,"Coins","PerfectScoreIncrease"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (CheckpointInsuranceConst,99,2000, nb, nb, 0,"Coins","CheckpointInsurance"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Bet12thConst,99,500, nb, nb, 0,"Coins","Bet12th"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Bet8thConst,99,1000, nb, nb, 0,"Coins","Bet8th"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Bet5thConst,99,2000, nb, nb, 0,"Coins","Bet5th"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (Bet3rdConst,99,3000, nb, nb, 0,"Coins","Bet3rd"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (ComboInsuranceConst,99,4900, nb, nb, 0,"Coins","ComboInsurance"));
		
		//Q-Positions
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPosRookieConst,0,300,qpbr, nb, 0,"Coins","QPosRookie"));
		
		//rookie
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase(QPosRookie_Row1Const,0,300,nb,qpbr,6, "Coins","QPosRookie_Row1"));
		// The rookie row weights are 6, 15, 15 and 3, 39 in all, so Row4 comes up about 3 times in
		// 39 draws.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase(QPosRookie_Row2Const,0,300,nb,qpbr,15, "Coins","QPosRookie_Row2"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase(QPosRookie_Row3Const,0,300,nb,qpbr,15, "Coins","QPosRookie_Row3"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase(QPosRookie_Row4Const,0,300,nb,qpbr,3, "Coins","QPosRookie_Row4"));
		
		//q-pos
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPosConst,0,300,qpb, nb, 0,"Coins","QPos"));
		
		// The weights 20, 20, 30, 30, 35, 20 and 5 total 160. A roll of 45 passes the running sums
		// 20 and 40 and stops at 70, giving Row3.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row1Const,0,300,nb,qpb,20, "Coins","QPos_Row1"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row2Const,0,300,nb,qpb,20, "Coins","QPos_Row2"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row3Const,0,300,nb,qpb,30, "Coins","QPos_Row3"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row4Const,0,300,nb,qpb,30, "Coins","QPos_Row4"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row5Const,0,300,nb,qpb,35, "Coins","QPos_Row5"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row6Const,0,300,nb,qpb,20, "Coins","QPos_Row6"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QPos_Row7Const,0,300,nb,qpb,5, "Coins","QPos_Row7"));
		
		//d-box
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DiamondMysteryBoxConst,0,12,db, nb, 0,"Diamonds","DiamondMysteryBox"));
		
		// The diamond box weights 3, 2, 5, 3, 4, 6 and 10 total 33, so combo insurance is the most
		// likely prize at 10 in 33.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxQPos_Row1Const,0,12,nb, db, 3,"Diamonds","DBoxQPos_Row1"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxQPos_Row2Const,0,12,nb, db, 2,"Diamonds","DBoxQPos_Row2"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxQPos_Row4Const,0,12,nb, db, 5,"Diamonds","DBoxQPos_Row4"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxComboShield150Const,0,12,nb, db, 3,"Diamonds","DBoxComboShield150"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxComboShield100Const,0,12,nb, db, 4,"Diamonds","DBoxComboShield100"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxComboShield50Const,0,12,nb, db, 6,"Diamonds","DBoxComboShield50"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (DBoxComboInsuranceConst,0,12,nb, db, 10,"Diamonds","DBoxComboInsurance"));
		
		//track selection mystery box
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (TrackSelectMysteryBoxConst, 0, 5, tsb, nb, 0, "Diamonds","TrackSelectMysteryBox"));
		
		// The weight of 1 on these track entries is never read, because RandomBoxItem picks the
		// track from GameSceneSelection rather than by weight.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (QATARConst, 0, 5, nb, tsb, 1, "Diamonds","QATAR"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (ARGENTINAConst, 0, 5, nb, tsb, 1, "Diamonds","ARGENTINA"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (AUSTINConst, 0, 5, nb, tsb, 1, "Diamonds","AUSTIN"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (JEREZConst, 0, 5, nb, tsb, 1, "Diamonds","JEREZ"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (LEMANSConst, 0, 5, nb, tsb, 1, "Diamonds","LEMANS"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (MUGELLOConst, 0, 5, nb, tsb, 1, "Diamonds","MUGELLO"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (CATALUNYAConst, 0, 5, nb, tsb, 1, "Diamonds","CATALUNYA"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (ASSENConst, 0, 5, nb, tsb, 1, "Diamonds","ASSEN"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SACHSENRINGConst, 0, 5, nb, tsb, 1, "Diamonds","SACHSENRING"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SPIELBERGConst, 0, 5, nb, tsb, 1, "Diamonds","SPIELBERG"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (BRNOConst, 0, 5, nb, tsb, 1, "Diamonds","BRNO"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SILVERSTONEConst, 0, 5, nb, tsb, 1, "Diamonds","SILVERSTONE"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SANMARINOConst, 0, 5, nb, tsb, 1, "Diamonds","SANMARINO"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (ARAGONConst, 0, 5, nb, tsb, 1, "Diamonds","ARAGON"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (MOTEGIConst, 0, 5, nb, tsb, 1, "Diamonds","MOTEGI"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (PHILLIPISLANDConst, 0, 5, nb, tsb, 1, "Diamonds","PHILLIPISLAND"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (SEPANGConst, 0, 5, nb, tsb, 1, "Diamonds","SEPANG"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (VALENCIAConst, 0, 5, nb, tsb, 1, "Diamonds","VALENCIA"));

		// These boosts have maxStock 99 like the coin boosts, but their prices are in diamonds.
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (AccelerationPercentIncreaseConst, 99, 40, nb, nb, 0, "Diamonds","AccelerationPercentIncrease"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (BrakingPercentIncreaseConst, 99, 30, nb, nb, 0, "Diamonds","BrakingPercentIncrease"));
		Store.Instance.compulsivePurch.Add (new CompulsivePurchase (TrainerPercentIncreaseConst, 99, 50, nb, nb, 0, "Diamonds","TrainerPercentIncrease"));
	}

	public void CheckCompulsiveItemRelations()
	{
	}

	public void PurchaseItem(int id, int indexId)
	{
		Debug.LogError("PurchaseItem should not be called!!!!");
	}

	/// <summary>
	/// Finds the stat by exact name and asks it for the entry for the step from level to level + 1.
	/// An unknown key makes Find return null, and the call on that null throws.
	/// </summary>
	public StatCode RetrieveStatCode(string key, int level)
	{
		UpgradeStat upgradeStatI = upgradeStat.Find(o=>o.statName == key);
		return upgradeStatI.RetrieveStatCode(level);
	}

	#region CheckMysteryBox

	//given a box check its availability
	public bool CheckMysteryBox(CompulsivePurchase.BoxId boxId)
	{		
		// Returns true when any prize of the given box has a nonzero count. RandomBoxItem zeroes a
		// box's prizes and AwardPerfBoost sets a prize to 1, so this shows whether the box
		// currently holds an awarded prize.
		foreach(CompulsivePurchase item in Store.Instance.compulsivePurch)
			if(item.isMysteryBoxItem == boxId && item.count != 0)
				return true;

		return false;
	}

	/// <summary>
	/// Returns the description key of the first held prize of the box, in catalogue order, or an
	/// empty string when none is held.
	/// </summary>
	public string GetMysteryBoxDesc(CompulsivePurchase.BoxId boxId)
	{
		foreach(CompulsivePurchase item in Store.Instance.compulsivePurch)
			if(item.isMysteryBoxItem == boxId && item.count != 0)
				return item.GetDescString();
		
		return string.Empty;
	}
	#endregion

	#region RandomBoxItem

	/// <summary>
	/// Returns the drawn id but does not mark that prize as held; AwardPerfBoost is what sets a box
	/// prize's count to 1. For weighted boxes the draw repeats until the result differs from
	/// existingValue.
	/// </summary>
	public int RandomBoxItem (CompulsivePurchase.BoxId boxId, int existingValue)
	{
		int retVal = 0;

		if(boxId == CompulsivePurchase.BoxId.TrackSelectBox) //exception for the track select
		{ 
			// Clears every track prize, so a previously held track does not remain alongside the
			// newly drawn one.
			foreach(CompulsivePurchase item in Store.Instance.compulsivePurch)
				if(item.isMysteryBoxItem == boxId)
					item.count=0;	//reset and forget other ups....
				
			int trackSelectIndex = GameSceneSelection.SelectTrackIndexFromSequence ();

			// The id is the race-order index offset so that index 1 maps to QATARConst; index 3
			// gives 3 + 64 - 1 = 66. existingValue is not consulted in this branch.
			retVal = GameSceneSelection.GameRaceOrderIndexFromSceneIndex (trackSelectIndex) + Store.Instance.compulsivePurch.Find(o=>o.id == QATARConst).id -1;
		}
		else
		{
			// Becomes the sum of the weights of this box's prizes, which is the exclusive upper
			// bound of the roll.
			int totalPossibilities = 0;
			
			foreach(CompulsivePurchase item in Store.Instance.compulsivePurch)
			{
				if(item.isMysteryBoxItem == boxId)
				{
					item.count=0;	//reset and forget other ups....
					totalPossibilities += item.numPossibilities;
				}
			}

			//dont let it be the same!!
			do
			{
				// Unity's integer Range excludes its maximum, so the roll lies between 0 and
				// totalPossibilities - 1.
				int randomInt = UnityEngine.Random.Range(0,totalPossibilities);
				
				int compareValueSum = 0;
				
				foreach(CompulsivePurchase item in Store.Instance.compulsivePurch)
				{
					if(item.isMysteryBoxItem == boxId)
					{
						// Walks the prizes in catalogue order, adding up weights. The first prize
						// whose running sum exceeds the roll wins, so each prize covers a slice of
						// rolls as wide as its weight.
						compareValueSum += item.numPossibilities;
						
						if(compareValueSum > randomInt)
						{
							retVal = item.id;
							break;
						}
					}
				}
			}
			while (retVal == existingValue);
		}
		// Counts one draw per call, however many times the loop rerolled.
		BoxTries [(int)boxId]++;

		return retVal;
	}

	public void ClearBoxTries()
	{
		for (int i = 0; i < MAX_MYSTERY_BOXES; i++)
			BoxTries[i] = 0;
	}
	#endregion
	
	#region CheckpointCount

	/// <summary>
	/// Returns the number of checkpoint insurances held from all three sources: big box, small box
	/// and direct purchase.
	/// </summary>
	public int CheckpointCount
	{
		get
		{
			return Store.Instance.compulsivePurch.Find(o=>o.id == BigBoxCheckpointInsuranceConst).count + Store.Instance.compulsivePurch.Find(o=>o.id == SmallBoxCheckpointInsuranceConst).count + Store.Instance.compulsivePurch.Find(o=>o.id == CheckpointInsuranceConst).count;
		}	
	}
	/// <summary>
	/// The ContextMenu attribute lets this method run from the component's menu in the Unity
	/// editor.
	/// </summary>
	[ContextMenu("ConsumeCheckpoint")]
	public bool ConsumeCheckpoint()
	{
		Debug.LogError("ConsumeCheckpoint");
		bool hasConsumed = false;

		string itemPurchaseId = string.Empty;

		CompulsivePurchase item;
		// Uses the big-box insurance first, then the small-box one, then the purchased one. Only
		// the first source with a count above 0 is decremented.
		item = Store.Instance.compulsivePurch.Find(o=>o.id == BigBoxCheckpointInsuranceConst);
		if(item.count>0)
		{
			item.count--;
			hasConsumed =  true;
			itemPurchaseId = item.id.ToString();

			// Only the purchased entry has the code CheckpointInsurance, so only that source adds
			// its price to the running cost; box prizes add nothing.
			if(item.code == "CheckpointInsurance")
				UpdateCompulsiveCost(item);
		}
		else if((item = Store.Instance.compulsivePurch.Find(o=>o.id == SmallBoxCheckpointInsuranceConst)).count>0)
		{
			item.count--;
			hasConsumed =  true;
			itemPurchaseId = item.id.ToString();
			
			if(item.code == "CheckpointInsurance")
				UpdateCompulsiveCost(item);
		}
		else if((item = Store.Instance.compulsivePurch.Find(o=>o.id == CheckpointInsuranceConst)).count>0)
		{
			item.count--;
			hasConsumed =  true;
			itemPurchaseId = item.id.ToString();
			
			if(item.code == "CheckpointInsurance")
				UpdateCompulsiveCost(item);
		}
		
		// The server receives the id of the consumed entry, or an empty string when nothing was
		// held. The callback does nothing, and the return value reflects only the local count.
		Endpoints.Instance.ConsumePerfBoost (itemPurchaseId, ()=>{});


		return hasConsumed;
	}

	/// <summary>
	/// Adds the entry's current price to the coin total when its currency is Coins, and to the
	/// diamond total otherwise.
	/// </summary>
	void UpdateCompulsiveCost(CompulsivePurchase cp)
	{	
		if (cp.currency == "Coins")
			compulsivesCostC += cp.amount;	
		else
			compulsivesCostD += cp.amount;
	}
	#endregion

	/// <summary>
	/// Uses one acceleration boost of the equipped bike if it holds any. When provided, the
	/// callback is passed to the server call for both its outcomes, or run at once when no boost is
	/// held, so the caller is called back either way.
	/// </summary>
	public void ConsumeAcceleration(System.Action callback=null)
	{
		BikeTemplate bt = Bikes.Instance.equippedBike;
		if(bt.BetterAccelCount >= 1) {
		
			bt.BetterAccelCount -= 1;
			Endpoints.Instance.ConsumePerfBoostAcceleration(bt.UserBikeId,34,callback, callback);

			// Prices the step from the bike's current acceleration level to the next; at level 2
			// it looks for the code AccelerationPercentIncrease2To3. A code for the current level
			// must exist in the stat list.
			StatCode s = Store.Instance.upgradeStat.Find(o=>o.statName == "AccelerationPercentIncrease").statCodes.Find(o=>o.code == "AccelerationPercentIncrease" + Bikes.Instance.equippedBike.Acceleration + "To" + (Bikes.Instance.equippedBike.Acceleration+1));

			if (s.currency == "Coins")
				compulsivesCostC += s.amount;	
			else
				compulsivesCostD += s.amount;
		} 
		else if(callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Works like ConsumeAcceleration, but for braking, using the bike's BetterBrakingCount and the
	/// BrakingPercentIncrease stat codes.
	/// </summary>
	public void ConsumeBraking(System.Action callback=null)
	{
		BikeTemplate bt = Bikes.Instance.equippedBike;
		if(bt.BetterBrakingCount >= 1) {
			
			bt.BetterBrakingCount -= 1;
			Endpoints.Instance.ConsumePerfBoostBreaking(bt.UserBikeId,33,callback, callback);

			StatCode s = Store.Instance.upgradeStat.Find(o=>o.statName == "BrakingPercentIncrease").statCodes.Find(o=>o.code == "BrakingPercentIncrease" + Bikes.Instance.equippedBike.Braking + "To" + (Bikes.Instance.equippedBike.Braking+1));
			
			if (s.currency == "Coins")
				compulsivesCostC += s.amount;	
			else
				compulsivesCostD += s.amount;
		} 
		else if(callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Only checks the id against the catalogue and logs an error when it is absent; no state
	/// changes.
	/// </summary>
	public void UnlockPerfBoost(int id)
	{
		var item = compulsivePurch.Find (o=>o.id == id);
		if(item == null)
		{
			Debug.LogError("Id Not Found: " + id);
			return;
		}
	}

	/// <summary>
	/// Asks the server to grant boost id and, on success, updates the local count, closes the
	/// processing popup and plays the purchase sound. The failure handler only closes the popup.
	/// </summary>
	public void AwardPerfBoost(int id, System.Action callback=null)
	{
		Endpoints.Instance.PurchasePerfBoost(id, string.Empty, string.Empty, 0, ()=>{
			CompulsivePurchase item = Store.Instance.compulsivePurch.Find(o=>o.id == id);
			
			// Directly sold boosts stack, while a box prize is set to exactly 1 instead of being
			// incremented.
			if(item.isMysteryBoxItem == 0)
				item.count++;
			else
				item.count = 1;
			
			UnityEngine.Debug.Log(item.code + " ?? " + item.count);
			
			Store.Instance.CheckCompulsiveItemRelations();
			
			Menu.Instance.ShowProcessingPopup(false);	
			
			Audio.Instance.PlayTrack("SFX/Purchase");
		}, ()=>{Menu.Instance.ShowProcessingPopup(false);});

		// Runs after PurchasePerfBoost returns, outside both handlers, so it does not depend on
		// whether the grant succeeded.
		if(callback != null)
			callback();
	}
	
	/// <summary>
	/// Returns the first held track prize in race order, or null when none is held. The || stops at
	/// the first match, so heldTrackItem holds the matching item.
	/// </summary>
	public CompulsivePurchase FindPurchasedTrackItem()
	{
		CompulsivePurchase heldTrackItem;
		if((heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == QATARConst)).count >0 
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == ARGENTINAConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == AUSTINConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == JEREZConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == LEMANSConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == MUGELLOConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == CATALUNYAConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == ASSENConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == SACHSENRINGConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == SPIELBERGConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == BRNOConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == SILVERSTONEConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == SANMARINOConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == ARAGONConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == MOTEGIConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == PHILLIPISLANDConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == SEPANGConst)).count >0
		   || (heldTrackItem = Store.Instance.compulsivePurch.Find(o=>o.id == VALENCIAConst)).count >0
		   )
		{
			return heldTrackItem;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Builds the list of boost ids to send for a race in the selected tournament. Returns an empty
	/// string when that tournament's isCompulsivesAllowed contains none.
	/// </summary>
	public string GetBoostsPipeDelimited()
	{
		var result = Tournament.Instance.selectedTournament;

		if(result.isCompulsivesAllowed.Contains("none"))
		{
			return string.Empty;
		}
		
		string Params = string.Empty;
		
		
		CompulsivePurchase item;
		// Each group adds at most one id, because the || chain stops at the first held entry and
		// leaves that entry in item. For example, holding only PerfectsScore3PercentageMore gives
		// 20|.
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectScoreIncreaseConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectsScore3PercentageMoreConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectsScore2PercentageMoreConst)).count>0)	
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxComboShield150Const)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxComboShield100Const)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxComboShield50Const)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == MaxiMultiplierShieldConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == MiniMultiplierShieldConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectStartEarns8ComboConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectStartEarns4ComboConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectStartEarns3ComboConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == PerfectStartEarns2ComboConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == ExtraTimeAtRaceStartConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == Plus3secAtRaceStartConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == Plus2secAtRaceStartConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == TwoXRaceStartAccuracyConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxComboInsuranceConst)).count>0||
		   (item = Store.Instance.compulsivePurch.Find(o=>o.id == ComboInsuranceConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		// The diamond box's qualifying-position rows are checked first in both branches. An Open
		// bike then checks the rookie rows; any other bike checks the regular rows.
		if (Bikes.Instance.equippedBike.Category == "Open")
		{
			if((item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row1Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row2Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row4Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPosRookie_Row1Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPosRookie_Row2Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPosRookie_Row3Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPosRookie_Row4Const)).count>0)
				Params+= item.id.ToString() + "|";
		}
		else
		{
			if((item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row1Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row2Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == DBoxQPos_Row4Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row1Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row2Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row3Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row4Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row5Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row6Const)).count>0||
			   (item = Store.Instance.compulsivePurch.Find(o=>o.id == QPos_Row7Const)).count>0)
				Params+= item.id.ToString() + "|";
		}
			
		
		// Each bet is tested on its own, so several bets can appear in the same list.
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == Bet12thConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == Bet8thConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == Bet5thConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == Bet3rdConst)).count>0)
			Params+= item.id.ToString() + "|";

		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == TrainerPercentIncreaseConst)).count>0)
			Params+= item.id.ToString() + "|";

		// FindPurchasedTrackItem returns null when no track is held, which is why this tests for
		// null rather than a count.
		if((item = Store.Instance.FindPurchasedTrackItem()) != null)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == AccelerationPercentIncreaseConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		if((item = Store.Instance.compulsivePurch.Find(o=>o.id == BrakingPercentIncreaseConst)).count>0)
			Params+= item.id.ToString() + "|";
		
		// Every id is followed by a pipe, so two boosts give a string like 20|41| and no boosts
		// give an empty string.
		return Params;
	}
	
	/// <summary>
	/// Decrements the count of each id in a list shaped like the output of GetBoostsPipeDelimited.
	/// Each id must exist in compulsivePurch, since otherwise boost is null.
	/// </summary>
	public void ConsumeAllBoostsClientSide(string pipeDelimitedIds)
	{
		var itemsArray = GameUtils.SplitStringList (pipeDelimitedIds, '|');
		foreach(string idString in itemsArray)
		{
			// Convert.ToInt32 throws a FormatException on text that is not an integer.
			CompulsivePurchase boost = compulsivePurch.Find(o=>o.id == System.Convert.ToInt32(idString) );
			boost.count--;
		}

		continuesCostC = 0;
	}

}
