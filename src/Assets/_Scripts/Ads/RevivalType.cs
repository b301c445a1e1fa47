/// <summary>
/// Revival kinds; None, the only value, is AdExpert's starting LAST_REVIVAL_TYPE.
/// </summary>
public enum RevivalType
{
	None
}
