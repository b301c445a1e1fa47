/// <summary>
/// Menu button kinds; LanguageView.Open passes Language to GameEvents.OnButtonPressed.
/// </summary>
public enum MenuButtonType
{
    Achievement,
    Leaderboard,
    Like,
    Language
}
