/*
 * Holds fixed palette colors as static readonly values and hands them out three ways: by game
 * mode, at random from the gameplay palette, or in order from a palette through a static cursor.
 * The two cursors, index and colorIndexOfColorSwitch, are shared by every caller, so each call to
 * a sequence getter changes which color the next caller gets. GetCurrentGameModeColor reads the
 * saved mode from GameModeManager, while GetGameModeColor takes the mode as an argument. Both map
 * the same four modes and fall back to white.
 */
using UnityEngine;

/// <summary>
/// This class holds colors used in game
/// </summary>
public static class ColorManager
{
    // red yellow orange light-green green light-green turkuaz pembe rose lack-blue dark-blue violet purple

    public static int index = 0;
    /// <summary>
    /// Cursor into colorSwitchColors for GetSequenceColorForColorSwitchMode; because it is public,
    /// anything that sets it must keep it between 0 and the array length minus one, or the next
    /// read indexes out of range.
    /// </summary>
    public static int colorIndexOfColorSwitch = 0;

    /// <summary>
    /// Mode colors returned by both mode switches below; lineVsBallColor and pogoJumpColor hold the
    /// same values as the violet and dark-blue gameplay entries, but they are separate fields, so
    /// changing one does not change the other.
    /// </summary>
    public static readonly Color lineVsBallColor = new Color(0.82352941176470588235294117647059f, 0.24313725490196078431372549019608f, 0.98823529411764705882352941176471f, 1f); // violet
    public static readonly Color degree360Color = new Color(0.5372549019607843137254901960784f, 0.25098039215686274509803921568627f, 1f, 1f); // purple
    public static readonly Color pogoJumpColor = new Color(0.13725490196078431372549019607843f, 0.57254901960784313725490196078431f, 0.9725490196078431372549019607843f, 1f); // dark-blue
    public static readonly Color planetSurferColor = new Color(1f, 0.15294117647058823529411764705882f, 0.33333333333333333333333333333333f, 1f); // light-red

    public static readonly Color selectedLanguageButtonColor = new Color(0.53333333333333333333333333333333f, 0.24705882352941176470588235294118f, 0.99607843137254901960784313725490f, 1f);
    public static readonly Color deselectedLanguageButtonColor = new Color(0f, 0f, 0f, 1f);
    public static readonly Color selectedLanguageTextColor = new Color(1f, 1f, 1f, 1f);
    public static readonly Color deselectedLanguageTextColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// selectedCharBgColor and levelBgLastUnlockedColor hold identical values, as do
    /// deselectedCharBgColor and levelBgLockedColor; each is its own field and must be edited
    /// separately to keep them matching.
    /// </summary>
    public static readonly Color selectedCharBgColor = new Color(0.29019607843137254901960784313725f, 0.78039215686274509803921568627451f, 0.1372549019607843137254901960784f, 1f);
    public static readonly Color deselectedCharBgColor = new Color(0.36470588235294117647058823529412f, 0.36470588235294117647058823529412f, 0.36470588235294117647058823529412f, 1f);
    public static readonly Color notPurchasedCharBgColor = new Color(0.21176470588235294117647058823529f, 0.21176470588235294117647058823529f, 0.21176470588235294117647058823529f, 1f);
    public static readonly Color menuButtonBgColor = new Color(0.16078431372549019607843137254902f, 0.16078431372549019607843137254902f, 0.16078431372549019607843137254902f, 1f);
    public static readonly Color selectedMenuButtonColor = new Color(0.14509803921568627450980392156863f, 0.56470588235294117647058823529412f, 0.94901960784313725490196078431373f, 1f);
    public static readonly Color deselectedMenuButtonColor = new Color(1f, 1f, 1f, 1f);
    public static readonly Color levelBgLockedColor = new Color(0.36470588235294117647058823529412f, 0.36470588235294117647058823529412f, 0.36470588235294117647058823529412f, 1f);
    public static readonly Color levelBgLastUnlockedColor = new Color(0.29019607843137254901960784313725f, 0.78039215686274509803921568627451f, 0.1372549019607843137254901960784f, 1f);
    public static readonly Color levelBgCompleteColor = new Color(0.1372549019607843137254901960784f, 0.57647058823529411764705882352941f, 0.97647058823529411764705882352941f, 1f);

    /// <summary>
    /// The declared size must equal the number of initializer entries or the code will not compile,
    /// so adding or removing a color also means updating the 14.
    /// </summary>
    public static readonly Color[] gamePlayColors = new Color[14]
    {
        new Color(1,0.87450980392156862745098039215686f,0,1f), //yellow
        new Color(0.96078431372549019607843137254902f,0.65882352941176470588235294117647f,0.07450980392156862745098039215686f,1f), //orange
        new Color(1,0.54117647058823529411764705882353f,0.08235294117647058823529411764706f,1f), //orange
        new Color(0.44705882352941176470588235294118f,1,0.02352941176470588235294117647059f,1f), //light-green
        new Color(0.20392156862745098039215686274510f,0.80784313725490196078431372549020f,0.43921568627450980392156862745098f,1f), //green
        new Color(0.10980392156862745098039215686275f, 0.82352941176470588235294117647059f, 0.67843137254901960784313725490196f,1f), //light-green
        new Color(0.88235294117647058823529411764706f, 0.06666666666666666666666666666667f, 0.51372549019607843137254901960784f, 1f), //pink
        new Color(0.88235294117647058823529411764706f, 0.15294117647058823529411764705882f, 0.33333333333333333333333333333333f, 1f), //rose
        new Color(0.08235294117647058823529411764706f, 0.87843137254901960784313725490196f, 1f,1f), //light-blue
        new Color(0.14509803921568627450980392156863f, 0.57254901960784313725490196078431f, 0.9725490196078431372549019607843f, 1f), //dark-blue
        new Color(0.19215686274509803921568627450980f,0.42352941176470588235294117647059f,0.96862745098039215686274509803922f,1f), //lack-blue
        new Color(0.82352941176470588235294117647059f, 0.24313725490196078431372549019608f, 0.98823529411764705882352941176471f,1f), //violet
        new Color(0.80784313725490196078431372549020f, 0.16470588235294117647058823529412f,0.67450980392156862745098039215686f,1f), //dark-pink
        new Color(0.53333333333333333333333333333333f,0.24705882352941176470588235294118f,1f,1f) //purple
    };

    /// <summary>
    /// Sized by its initializer, so entries can be added freely; the sequence getter wraps by
    /// Length.
    /// </summary>
    public static readonly Color[] colorSwitchColors = new Color[]
    {
        new Color(0.996078431372549019607843137255f,0f,0.0078431372549019607843137254902f,1f), //INVERTED RED
        new Color(0.5686274509803921568627450980392f,0.89019607843137254901960784313725f,0.20392156862745098039215686274510f,1f), //INVERTED GREEN
        new Color(0.19607843137254901960784313725490f,0.42745098039215686274509803921569f,0.96862745098039215686274509803922f,1f), //INVERTED HAKİ
        new Color(1f,0.87450980392156862745098039215686f,0.0039215686274509803921568627451f,1f) //INVERTED YELLOW
    };

    public static Color GetRandomGamePlayElementColor()
    {
        // Unity's integer Random.Range excludes the upper bound, so this yields 0 through 13 and
        // every entry can be picked.
        int _random = UnityEngine.Random.Range(0, gamePlayColors.Length);
        return gamePlayColors[_random];
    }

    public static Color GetSequenceGamePlayElementColor()
    {
        // Returns the color at the cursor, then advances it; starting from 0, calls one to
        // fourteen return entries 0 to 13, the cursor wraps, and the fifteenth call returns entry
        // 0 again.
        Color _color = gamePlayColors[index];
        index++;
        if (index >= gamePlayColors.Length)
        {
            index = 0;
        }
        return _color;
    }

    public static Color GetSequenceColorForColorSwitchMode()
    {
        // Same cursor pattern over the four entries: from 0 the calls return entries 0, 1, 2, 3,
        // then 0 again.
        Color _color = colorSwitchColors[colorIndexOfColorSwitch];
        colorIndexOfColorSwitch++;
        if (colorIndexOfColorSwitch >= colorSwitchColors.Length)
        {
            colorIndexOfColorSwitch = 0;
        }
        return _color;
    }

    public static Color GetCurrentGameModeColor()
    {
        // The mode is read from PlayerPrefs through GameModeManager on every call, so the result
        // follows the last saved mode.
        switch (GameModeManager.CURRENT_GAME_MODE)
        {
            case GameMode.LineVsBall:
                return lineVsBallColor;

            case GameMode.Degree360:
                return degree360Color;

            case GameMode.DipDop:
                return pogoJumpColor;

            case GameMode.DunkBall:
                return planetSurferColor;

            // Any other mode value gets white.
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Must list the same cases as GetCurrentGameModeColor; adding a mode means updating both
    /// switches.
    /// </summary>
    public static Color GetGameModeColor(GameMode gameMode)
    {
        switch(gameMode)
        {
            case GameMode.LineVsBall:
                return lineVsBallColor;

            case GameMode.Degree360:
                return degree360Color;

            case GameMode.DipDop:
                return pogoJumpColor;

            case GameMode.DunkBall:
                return planetSurferColor;

            default:
                return Color.white;
        }
    }
}
