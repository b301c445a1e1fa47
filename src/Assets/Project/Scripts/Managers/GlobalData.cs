/// <summary>
/// Global game state flags
/// </summary>
public class GlobalData
{
    // Game state
    public static bool isInGamePlay;
    public static bool isInGameOver;
    public static bool isInPause;
    public static bool isInTutorial;
    public static bool isInRevival;

    // Set at game over, read when the scene is loaded again
    public static bool isToShowGameOverView;
    public static bool isToCallAdExpert;

    // Sounds to play once on the game over view
    public static bool isToPlayHighScoreSound;
    public static bool isToPlayLevelSuccessSound;
    public static bool isToPlayLevelFailedSound;
}
