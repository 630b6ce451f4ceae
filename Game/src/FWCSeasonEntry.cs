/// <summary>
/// A season row of the FWC component's JSON. No script reads its contents.
/// </summary>
[System.Serializable]
public class FWCSeasonEntry
{
}
