/// <summary>
/// First-order smoothing that moves Value a fraction of the way toward Command on each UpdateFilter
/// call; Reset snaps both to a starting value.
/// </summary>
public class LowPassFilter
{
	public float TimeConstant = 5.0f;
	
	public float Command;
	public float Value;
	
	
	public LowPassFilter()
	{
	}
	
	
	public void Reset(float initialValue)
	{
		Command = initialValue;
		Value = initialValue;
	}
	
	
	public void SetTimeConstant(float timeConstant)
	{
		TimeConstant = timeConstant;
	}
	
	
	public void SetCommand(float command)
	{
		Command = command;
	}
	
	
	public float UpdateFilter(float timeStep, float command)
	{
		Command = command;
		
		return UpdateFilter(timeStep);
	}
	
	
	public float UpdateFilter(float timeStep)
	{
		// A step at or above TimeConstant jumps straight to Command; this keeps alpha at or below
		// 1, and a TimeConstant of 0 never reaches the division.
		if(timeStep >= TimeConstant)
			Value = Command;
		else
		{
			// Example: TimeConstant 5 and timeStep 1 give alpha 0.2, so with Value 0 and Command
			// 10 the result is 2.
			float alpha = timeStep/TimeConstant;
			
			Value = (1f - alpha)*Value + alpha*Command;
		}
		
		return Value;
	}
}
