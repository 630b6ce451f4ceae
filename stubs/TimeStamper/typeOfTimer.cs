// Stand-in for TimeStamper.typeOfTimer, from the timer helpers that came from outside the two
// parts: how FunUtility.ConvertTime writes a number of seconds.
namespace TimeStamper
{
	public enum typeOfTimer
	{
		/// <summary>Hours, minutes and seconds: "HH:MM:SS" (hours not wrapped at 24).</summary>
		hms,
		/// <summary>Time to the next race ticket, minutes and seconds: "MM:SS".</summary>
		nexthinmins
	}
}
