/*
 * Holds one contact's names and phone numbers; every field starts null.
 */
using System.Collections.Generic;

public class ContactModel {
	public string			firstName;
	public string			lastName;
	public List<string>		listPhones;

	public ContactModel ()
	{
		firstName = null;
		lastName = null;
		listPhones = null;
	}
};
