/// <summary>
/// Two kinds of play: endless runs or numbered levels.
/// </summary>
public enum GAMEPLAY_TYPE
{
    INFINITE,
    LEVEL
}
