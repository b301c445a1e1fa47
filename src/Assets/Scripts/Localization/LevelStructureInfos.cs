/*
 * Holds a fixed level layout for each of four game modes (a total level count plus a name and a
 * level count for each of three difficulty tiers), built once in the static constructor. Every
 * getter maps a GameMode to its LevelStructure and returns one field. The "CurrentMode" variants
 * read GameModeManager.CURRENT_GAME_MODE at call time, so their answer follows that global value.
 * The "OfMode" and GetLevelName variants take the mode as an argument instead. A mode outside the
 * four gives -999 for counts and an empty string for names.
 */
using UnityEngine;

public class LevelStructureInfos
{
    /// <summary>
    /// One LevelStructure per supported mode; GameMode.DipDop is answered from
    /// pogoJumpLevelStructure, so every mode switch below must keep that pairing.
    /// </summary>
    private static LevelStructure lineVsBallLevelStructure;
    private static LevelStructure degree360LevelStructure;
    private static LevelStructure pogoJumpLevelStructure;
    private static LevelStructure dunkBallLevelStructure;

    /// <summary>
    /// A static constructor runs once, before the first access to any static member, so no getter
    /// can see an unfilled structure. Arguments go total, then name and count for easy, medium and
    /// hard. Every mode here is 36 levels split 12/12/12, so the tier counts add up to the total.
    /// </summary>
    static LevelStructureInfos()
    {
        lineVsBallLevelStructure = new LevelStructure(36, "SKIP THE LINE", 12, "MAKE ME ZERO", 12, "COLOR SWITCH", 12);
        degree360LevelStructure = new LevelStructure(36, "SKIPPING SPIKE", 12, "BLINK", 12, "COLOR MATCH", 12);
        pogoJumpLevelStructure = new LevelStructure(36, "SPRING JUMP", 12, "STAIRS", 12, "PERFECT LANDING", 12);
        dunkBallLevelStructure = new LevelStructure(36, "SKIP THE SPIKES", 12, "GRAVITY", 12, "BASKETBALL", 12);
    }

    /// <summary>
    /// The outer switch on the tier picks which name field to read, and the inner switch on the
    /// global mode picks the structure. Example: Medium while CURRENT_GAME_MODE is Degree360
    /// returns "BLINK".
    /// </summary>
    public static string GetLevelTypeNameOfCurrentMode(LevelType levelType)
    {
        // Returned unchanged when the tier or the mode matches no case, so callers get an empty
        // string rather than null.
        string levelName = string.Empty;

        switch (levelType)
        {
            case LevelType.Easy:
                switch (GameModeManager.CURRENT_GAME_MODE)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.easyLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.easyLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.easyLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.easyLevelName;
                        break;
                    default:
                        break;
                }
                break;
            case LevelType.Medium:
                switch (GameModeManager.CURRENT_GAME_MODE)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.mediumLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.mediumLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.mediumLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.mediumLevelName;
                        break;
                    default:
                        break;
                }
                break;
            case LevelType.Hard:
                switch (GameModeManager.CURRENT_GAME_MODE)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.hardLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.hardLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.hardLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.hardLevelName;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        return levelName;
    }

    /// <summary>
    /// Reads the global mode at each call; for example, with DunkBall current it returns 36.
    /// </summary>
    public static int GetTotalLevelsOfCurrentMode()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalLevels;
            default:
                // This sentinel is negative, so it cannot be mistaken for a real count of levels.
                return -999;
        }
    }

    /// <summary>
    /// Same two-level lookup as GetLevelTypeNameOfCurrentMode, but the mode is passed in and no
    /// global state is read. Example: (DipDop, Hard) returns "PERFECT LANDING" from
    /// pogoJumpLevelStructure.
    /// </summary>
    public static string GetLevelName(GameMode mode, LevelType levelType)
    {
        string levelName = string.Empty;

        switch (levelType)
        {
            case LevelType.Easy:
                switch (mode)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.easyLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.easyLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.easyLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.easyLevelName;
                        break;
                    default:
                        break;
                }
                break;
            case LevelType.Medium:
                switch (mode)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.mediumLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.mediumLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.mediumLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.mediumLevelName;
                        break;
                    default:
                        break;
                }
                break;
            case LevelType.Hard:
                switch (mode)
                {
                    case GameMode.LineVsBall:
                        levelName = lineVsBallLevelStructure.hardLevelName;
                        break;
                    case GameMode.Degree360:
                        levelName = degree360LevelStructure.hardLevelName;
                        break;
                    case GameMode.DipDop:
                        levelName = pogoJumpLevelStructure.hardLevelName;
                        break;
                    case GameMode.DunkBall:
                        levelName = dunkBallLevelStructure.hardLevelName;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        return levelName;
    }

    /// <summary>
    /// Counterpart of GetTotalLevelsOfCurrentMode for an explicit mode, with the same -999 result
    /// for unlisted modes.
    /// </summary>
    public static int GetTotalLevelsOfMode(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalLevels;
            default:
                return -999;
        }
    }
    
    /// <summary>
    /// The per-tier count for the current mode; for example, with LineVsBall current it returns 12.
    /// </summary>
    public static int GetTotalEasyLevelsOfCurrentMode()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalEasyLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalEasyLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalEasyLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalEasyLevels;
            default:
                return -999;
        }
    }

    /// <summary>
    /// The easy-tier count for a given mode; the global mode is not consulted.
    /// </summary>
    public static int GetTotalEasyLevelsOfMode(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalEasyLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalEasyLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalEasyLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalEasyLevels;
            default:
                return -999;
        }
    }

    /// <summary>
    /// The medium-tier count, read from the global mode at call time.
    /// </summary>
    public static int GetTotalMediumLevelsOfCurrentMode()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalMediumLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalMediumLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalMediumLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalMediumLevels;
            default:
                return -999;
        }
    }

    /// <summary>
    /// The medium-tier count for the mode passed in.
    /// </summary>
    public static int GetTotalMediumLevelsOfMode(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalMediumLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalMediumLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalMediumLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalMediumLevels;
            default:
                return -999;
        }
    }

    /// <summary>
    /// The hard-tier count, read from the global mode at call time.
    /// </summary>
    public static int GetTotalHardLevelsOfCurrentMode()
    {
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalHardLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalHardLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalHardLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalHardLevels;
            default:
                return -999;
        }
    }

    /// <summary>
    /// The hard-tier count for the mode passed in; -999 for unlisted modes, like the other count
    /// getters.
    /// </summary>
    public static int GetTotalHardLevelsOfMode(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.LineVsBall:
                return lineVsBallLevelStructure.totalHardLevels;
            case GameMode.Degree360:
                return degree360LevelStructure.totalHardLevels;
            case GameMode.DipDop:
                return pogoJumpLevelStructure.totalHardLevels;
            case GameMode.DunkBall:
                return dunkBallLevelStructure.totalHardLevels;
            default:
                return -999;
        }
    }
}

/// <summary>
/// A plain value type that stores the values exactly as given. The constructor does not check that
/// the three tier counts add up to totalLevels.
/// </summary>
public struct LevelStructure
{
    public string easyLevelName;
    public string mediumLevelName;
    public string hardLevelName;
    public int totalLevels;
    public int totalEasyLevels;
    public int totalMediumLevels;
    public int totalHardLevels;

    /// <summary>
    /// Parameters pair each tier's name with its count, so swapping a name and a count argument
    /// would be caught only where the types differ.
    /// </summary>
    public LevelStructure(int _totalLevel, string _easyLevelName, int _totalEasyLevel, string _mediumLevelName, int _totalMediumLevel, string _hardLevelName, int _totalHardLevel)
    {
        this.easyLevelName = _easyLevelName;
        this.mediumLevelName = _mediumLevelName;
        this.hardLevelName = _hardLevelName;
        this.totalLevels = _totalLevel;
        this.totalEasyLevels = _totalEasyLevel;
        this.totalMediumLevels = _totalMediumLevel;
        this.totalHardLevels = _totalHardLevel;
    }
}
