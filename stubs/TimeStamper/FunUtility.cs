// Stand-in for TimeStamper.FunUtility, from the timer helpers that came from outside the two
// parts: formats a countdown and turns a date into whole seconds.
using System;

namespace TimeStamper
{
	public static class FunUtility
	{
		static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Whole seconds, negative counted as zero: 3725 gives "01:02:05" for hms and "62:05" for
		/// nexthinmins.
		/// </summary>
		public static string ConvertTime(float seconds, typeOfTimer type)
		{
			int total = seconds > 0 ? (int)seconds : 0;
			if (type == typeOfTimer.nexthinmins)
				return string.Format("{0:00}:{1:00}", total / 60, total % 60);
			return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
		}

		/// <summary>Unix time in seconds.</summary>
		public static int ToInt(DateTime dt)
		{
			return (int)(dt.ToUniversalTime() - epoch).TotalSeconds;
		}
	}
}
