/// <summary>
/// Two prize kinds a popup can hand out: currency or a character.
/// </summary>
public enum PrizeType
{
    CurrencyPrize,
    CharacterPrize
}
