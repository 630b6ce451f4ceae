/// <summary>
/// A "Team" category bike. Read through this type, Name is the team's name; read as a plain
/// BikeTemplate it stays the bike's name, so the shop shows both from one template.
/// </summary>
public class TeamBikeTemplate : BikeTemplate
{
	public new string Name { get; set; }

	public TeamBikeTemplate(BikeInfoTable info) : base(info)
	{
		Name = info.team_name;
	}
}
