// The start: builds the race scenes (the circuits) in code, as their scene files would have.
using UnityEngine;

namespace Host
{
	public static class Race
	{
		public static bool IsRaceScene(string scene)
		{
			return false;
		}

		public static GameObject Build(string scene)
		{
			return null;
		}
	}
}
