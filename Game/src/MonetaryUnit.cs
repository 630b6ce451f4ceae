/*
 * Holds a read-only currency name and amount; the empty constructor leaves them null and zero.
 */
using UnityEngine;

public class MonetaryUnit  
{
	private string currency_name;
	private int amount;
	public MonetaryUnit(){}

	public MonetaryUnit(string currency_name,int amount){
		this.currency_name = currency_name;
		this.amount = amount;
	}

	public string Currency{
		get{ return currency_name; }
	}


	public int Amount{
		get{ return amount; }
	}
}
