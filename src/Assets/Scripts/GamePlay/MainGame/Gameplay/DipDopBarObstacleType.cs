/// <summary>
/// Two bar obstacle variants: Normal and Lower.
/// </summary>
public enum DipDopBarObstacleType
{
    Normal,
    Lower
}
