public enum RevivalType
{
	None
}
