/// <summary>
/// Marks a bike's performance boost holder (PerformanceBoost). Nothing is called through it.
/// </summary>
public interface IBikeBoost
{
}
