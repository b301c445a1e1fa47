/// <summary>
/// The game modes; the value is the index into GameModeManager.gameModeNames
/// </summary>
public enum GameMode
{
    None = 0,
    LineVsBall = 1,
    DipDop = 2,
    Degree360 = 3,
    DunkBall = 4
}
