public enum RevivalType
{
	None,
	RewardVideo
}
