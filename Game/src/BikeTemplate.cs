/// <summary>
/// A bike as the player and the shop see it: the catalogue row's name, art, prices and stat levels,
/// plus what the server says about the player's copy (user bike id, ownership, equip flag,
/// sponsorship, boosts). The "speed" stat of the catalogue is the top-speed bar, named Braking here.
/// </summary>
public class BikeTemplate
{
	public int ID { get; set; }
	public int UserBikeId { get; set; }
	public string Name { get; set; }
	public string Brand { get; set; }
	public string Category { get; set; }
	public string ImageUrl { get; set; }
	public string BikeLogo { get; set; }

	public int CoinCost { get; set; }
	public int CoinId { get; set; }
	public int DiamondCost { get; set; }
	public int DiamondId { get; set; }

	public bool IsOwnedByPlayer { get; set; }
	public bool IsEquippedByPlayer { get; set; }
	public string Sponsorship { get; set; }
	public int BetterAccelCount { get; set; }
	public int BetterBrakingCount { get; set; }

	public int Braking { get; set; }
	public int Acceleration { get; set; }
	public int Handling { get; set; }
	public int PersonalTrainer { get; set; }
	public int GeneralManager { get; set; }
	public int HeadMechanic { get; set; }
	public int Publicist { get; set; }

	public int MaxBraking { get; set; }
	public int MaxAcceleration { get; set; }
	public int MaxHandling { get; set; }
	public int MaxPersonalTrainer { get; set; }
	public int MaxGeneralManager { get; set; }
	public int MaxHeadMechanic { get; set; }
	public int MaxPublicist { get; set; }

	/// <summary>
	/// Sum of the seven stat levels: speed 2 and acceleration 3 with the rest at 0 gives 5.
	/// </summary>
	public int UpgradeCount
	{
		get { return Braking + Acceleration + Handling + PersonalTrainer + GeneralManager + HeadMechanic + Publicist; }
	}

	/// <summary>
	/// Sum of the seven stat maxima, the matching total of UpgradeCount.
	/// </summary>
	public int TotalUpgrades
	{
		get { return MaxBraking + MaxAcceleration + MaxHandling + MaxPersonalTrainer + MaxGeneralManager + MaxHeadMechanic + MaxPublicist; }
	}

	public BikeTemplate()
	{
	}

	/// <summary>
	/// Takes the row's list prices (coins and diamonds with their economy ids) and its starting stat
	/// levels. The bike is neither owned nor equipped and has no sponsorship until the server says so.
	/// </summary>
	public BikeTemplate(BikeInfoTable info)
	{
		ID = info.id;
		Name = info.name;
		Brand = info.brand;
		Category = info.category;
		ImageUrl = info.image_url;
		BikeLogo = info.team_logo;

		CoinCost = info.Coins;
		CoinId = info.coinsEconomy;
		DiamondCost = info.Diamonds;
		DiamondId = info.diaEconomy;

		Sponsorship = string.Empty;

		Braking = info.speed;
		Acceleration = info.acceleration;
		Handling = info.handling;
		PersonalTrainer = info.personal_trainer;
		GeneralManager = info.general_manager;
		HeadMechanic = info.head_mechanic;
		Publicist = info.publicist;

		MaxBraking = info.speed_max;
		MaxAcceleration = info.acceleration_max;
		MaxHandling = info.handling_max;
		MaxPersonalTrainer = info.personal_trainer_max;
		MaxGeneralManager = info.general_manager_max;
		MaxHeadMechanic = info.head_mechanic_max;
		MaxPublicist = info.publicist_max;
	}
}
