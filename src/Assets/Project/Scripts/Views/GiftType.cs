/// <summary>
/// Day of the 7-day gift calendar; the value is the day number
/// </summary>
public enum GiftType
{
    /// <summary>
    /// None means no gift; Day1 to Day7 equal their day number, so a day can be cast straight to
    /// int.
    /// </summary>
    None = 0,
    Day1 = 1,
    Day2 = 2,
    Day3 = 3,
    Day4 = 4,
    Day5 = 5,
    Day6 = 6,
    Day7 = 7
}
