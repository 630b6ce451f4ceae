/// <summary>
/// Currency ids as the server sends them (a tournament's entryCurrency): 1 coins, 2 diamonds.
/// </summary>
public enum CurrencyType
{
	Coins = 1,
	Diamonds = 2
}
