// Stand-in for TimeStamper.TimeCounter, from the timer helpers that came from outside the two
// parts: a countdown from CurrentTime up to EndTime. Its owner (or MainUpdate) advances
// CurrentTime; when the end is reached OnEndTime stops it, hides its holder object and raises
// OnStateEnd(true).
using System;
using UnityEngine;

namespace TimeStamper
{
	[Serializable]
	public class TimeCounter : ITimedObject
	{
		public int TimerID;
		public bool active;
		public GameObject holderObj;
		public event Action<bool> OnStateEnd;

		public float CurrentTime { get; set; }
		public float EndTime { get; set; }

		public void OnEndTime()
		{
			active = false;
			if (holderObj != null)
				holderObj.SetActive(false);
			if (OnStateEnd != null)
				OnStateEnd(true);
		}
	}
}
