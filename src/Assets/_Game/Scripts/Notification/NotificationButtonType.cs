/// <summary>
/// Six button values a notification can report, from Positive to Vibration.
/// </summary>
public enum NotificationButtonType
{
    Positive,
    Negetive,
    Home,
    Sound,
    Music,
    Vibration
}
