/// <summary>
/// Fifteen notification kinds, from Success and Error through offers, rewards, pause, exit and
/// promotion.
/// </summary>
public enum NotificationType
{
    Success,
    Error,
    Rate,
    RevivalOffer,
    RevivalCancel,
    Pause,
    Exit,
    Currency,
    DailyChallenge,
    News,
    Gift,
    StoreSpecialCharacter,
    FortuneWheelCurrency,
    FortuneWheelCharacter,
    CrossPromotion
}
