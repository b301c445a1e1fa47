/// <summary>
/// Four rating prompt values: first, second, third, and the one from the menu.
/// </summary>
public enum RateType
{
    FirstRate,
    SecondRate,
    ThirdRate,
    MenuRate
}
