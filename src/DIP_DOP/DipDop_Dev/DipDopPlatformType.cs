/// <summary>
/// Three platform kinds, valued 0, 1 and 2 in declared order.
/// </summary>
public enum DipDopPlatformType
{
	Normal,
	Spike,
	Finish
}
