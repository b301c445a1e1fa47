/// <summary>
/// The scenes; the value is the build index
/// </summary>
public enum Scenes
{
    Menu = 0,
    LineVsBall = 1,
    Degree360 = 2,
    PogoJump = 3,
    DunkBall = 4
}
