/// <summary>
/// What a lucky pick card gives.
/// </summary>
public enum GachaPrizeType
{
	COIN,
	DIAMOND,
	RACETICKET
}
