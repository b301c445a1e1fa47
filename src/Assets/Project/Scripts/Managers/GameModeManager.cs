/*
 * Stores the selected game mode as an int in PlayerPrefs and turns mode values into lowercase
 * identifiers, display names and sprites. Saving raises GameEvents.OnGameModeSwitched after the
 * write, so listeners that read CURRENT_GAME_MODE see the new mode.
 */
using UnityEngine;

public class GameModeManager 
{
    /// <summary>
    /// Indexed by the mode's integer value, so its order must match the GameMode numbering; a value
    /// past the last entry throws.
    /// </summary>
    public static string[] gameModeNames = new string[] { "None", "PASS THE LINE", "DIP DOP", "BUMPY WHEEL", "DUNK BALL" };
    private const string KEY_CURRENT_GAME_MODE = "key_current_game_mode";

    private static GameMode DEFAULT_MODE = GameMode.DunkBall;
    private static int _totalGameModes = 0;

    public static GameMode CURRENT_GAME_MODE
    {
        get
        {
            // With nothing saved yet the mode is DunkBall; a saved int is cast back to GameMode as
            // stored.
            if (!PlayerPrefs.HasKey(KEY_CURRENT_GAME_MODE))
                return DEFAULT_MODE;

            return (GameMode)PlayerPrefs.GetInt(KEY_CURRENT_GAME_MODE);
        }
    }

    public static int TotalGameModes
    {
        get
        {
            // Zero marks the count as not yet computed; the number of names in GameMode is then
            // counted once and cached.
            if (_totalGameModes == 0)
            {
                _totalGameModes = System.Enum.GetNames(typeof(GameMode)).Length;
            }
            return _totalGameModes;
        }
    }

    public static void SaveGameMode(GameMode gameMode)
    {
        PlayerPrefs.SetInt(KEY_CURRENT_GAME_MODE, (int)gameMode);
        GameEvents.OnGameModeSwitched();
    }

    public static string GetCurrentGameModeName()
    {
        // Uses the enum identifier, so DunkBall becomes "dunkball", unlike the display names in
        // gameModeNames.
        return CURRENT_GAME_MODE.ToString().ToLower();
    }

    public static string GetGameModeName(GameMode gameMode)
    {
        return gameMode.ToString().ToLower();
    }

    public static string GetCurrentGameModeNameForView(bool isUpper = false)
    {
        string returnText = gameModeNames[(int)CURRENT_GAME_MODE];
        if(isUpper)
        {
            returnText = returnText.ToUpper();
        }
        return returnText;
    }

    public static string GetGameModeNameForView(GameMode gameMode, bool isUpper = false)
    {
        string returnText = gameModeNames[(int)gameMode];
        if (isUpper)
        {
            returnText = returnText.ToUpper();
        }
        return returnText;
    }

    public static Sprite GetGameModeImageForView(GameMode gameMode)
    {
        switch(gameMode)
        {
            case GameMode.DunkBall:
                return InternalViewPrefabs.Instance.DunkBallSprite;
            case GameMode.LineVsBall:
                return InternalViewPrefabs.Instance.PassTheLineSprite;
            case GameMode.Degree360:
                return InternalViewPrefabs.Instance.BumpyWheelSprite;
            case GameMode.DipDop:
                return InternalViewPrefabs.Instance.DipDopSprite;
        }
        // Modes without a case here get null, so callers must handle a missing sprite.
        return null;
    }
}
