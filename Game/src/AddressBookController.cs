/*
 * Singleton-derived component whose Start, permission, address-book and Close methods have empty
 * bodies.
 */
using UnityEngine;

public class AddressBookController : Singleton<AddressBookController>
{
	void Start()
	{
	}

	public void RequestPermission()
	{
	}

	private void AddressBook()
	{
	}
	
	public void Close()
	{
	}
}
