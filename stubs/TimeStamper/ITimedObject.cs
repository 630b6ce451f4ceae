// Stand-in for TimeStamper.ITimedObject, from the timer helpers that came from outside the two
// parts: something MainUpdate counts up each frame until it reaches its end.
namespace TimeStamper
{
	public interface ITimedObject
	{
		float CurrentTime { get; set; }
		float EndTime { get; set; }
		void OnEndTime();
	}
}
