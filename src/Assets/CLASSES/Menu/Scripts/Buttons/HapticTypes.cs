/// <summary>
/// Haptic feedback kinds (NiceVibrations names)
/// </summary>
public enum HapticTypes
{
    Success,
    Warning,
    Failure,
    LightImpact
}
