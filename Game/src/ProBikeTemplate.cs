/// <summary>
/// A "Pro Team" category bike, which carries its rider: first and last name, country and race
/// number (the number as text, e.g. "46", since it is joined into texture names).
/// </summary>
public class ProBikeTemplate : BikeTemplate
{
	public string FirstName { get; set; }
	public string LastName { get; set; }
	public string Nationality { get; set; }
	public string RiderNumber { get; set; }

	public ProBikeTemplate(BikeInfoTable info) : base(info)
	{
		FirstName = info.first_name;
		LastName = info.last_name;
		Nationality = info.country;
		RiderNumber = info.number.ToString();
	}
}
