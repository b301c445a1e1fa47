/// <summary>
/// Level difficulty; None (0) marks the infinite game in Stats keys.
/// </summary>
public enum LevelType
{
    None = 0,
    Easy = 1,
    Medium = 2,
    Hard = 3
}
