/*
 * Loads one language's key,value lines from a TextAsset in Resources/Languages into a static table
 * and serves translated strings from it. The first instance's Awake registers the supported names,
 * picks the saved or system language and calls ChangeLanguage, which rebuilds the table, saves the
 * choice in PlayerPrefs and raises GameEvents.OnLanguageChanged. SaveDefaultLanguage writes the
 * fields of Messages as a CSV in the same format.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

public class Localize : MonoBehaviour
{
    /// <summary>
    /// Name of a Languages member, also used as the resource and CSV file name.
    /// </summary>
    public static string currentLanguage = Languages.English.ToString();
    private static List<string> availableLanguages = new List<string>();
    private static List<string[]> keyValuePair = new List<string[]>();
    /// <summary>
    /// Key to translated text for currentLanguage; rebuilt by each ChangeLanguage.
    /// </summary>
    private static Dictionary<string, string> currentLanguageKeyPair = new Dictionary<string, string>();
    public static Localize Instance;
    const string KEY_CURRENT_LANGUAGE = "key_current_language";
    bool isLanguageSaved;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            InitAvailableLanguages();
            if (!isLanguageSaved)
            {
                isLanguageSaved = true;
                // With nothing stored, uses the system language if it is listed, else English;
                // e.g. a German system loads Languages/German.
                currentLanguage = PlayerPrefs.GetString(KEY_CURRENT_LANGUAGE) == string.Empty ? GetAvailableLanguage() : PlayerPrefs.GetString(KEY_CURRENT_LANGUAGE);
                ChangeLanguage(currentLanguage);
            }
        }
    }

    private string GetAvailableLanguage()
    {
        // Matches by enum name, so a system language counts only if a Languages member has exactly
        // the same name.
        return availableLanguages.Contains(Application.systemLanguage.ToString())? Application.systemLanguage.ToString() : Languages.English.ToString();
    }

    static void InitAvailableLanguages()
    {
        availableLanguages.Add(Languages.English.ToString());
        availableLanguages.Add(Languages.Chinese.ToString());
        availableLanguages.Add(Languages.Portuguese.ToString());
        availableLanguages.Add(Languages.Indonesian.ToString());
        availableLanguages.Add(Languages.Korean.ToString());
        availableLanguages.Add(Languages.Italian.ToString());
        availableLanguages.Add(Languages.Dutch.ToString());
        availableLanguages.Add(Languages.German.ToString());
        availableLanguages.Add(Languages.Japanese.ToString());
        availableLanguages.Add(Languages.Spanish.ToString());
        availableLanguages.Add(Languages.Swedish.ToString());
        availableLanguages.Add(Languages.Russian.ToString());
        availableLanguages.Add(Languages.Hebrew.ToString());
        availableLanguages.Add(Languages.Turkish.ToString());
        availableLanguages.Add(Languages.Vietnamese.ToString());
        availableLanguages.Add(Languages.Arabic.ToString());
        availableLanguages.Add(Languages.Romanian.ToString());
        availableLanguages.Add(Languages.Polish.ToString());
        availableLanguages.Add(Languages.Greek.ToString());
        availableLanguages.Add(Languages.French.ToString());
        availableLanguages.Add(Languages.Czech.ToString());
        availableLanguages.Add(Languages.Danish.ToString());
        availableLanguages.Add(Languages.Finnish.ToString());
        availableLanguages.Add(Languages.Filipino.ToString());
        availableLanguages.Add(Languages.Malay.ToString());
        availableLanguages.Add(Languages.Norwegian.ToString());
        availableLanguages.Add(Languages.Thai.ToString());
    }

    static void SaveDefaultLanguage()
    {
        // Messages is read by reflection: each public field's name becomes the key and its static
        // value the text, giving lines such as key,value.
        for (int i = 0; i < typeof(Messages).GetFields().Length; i++)
        {
            System.Reflection.FieldInfo info = typeof(Messages).GetFields()[i];
            string[] kv = new string[2];
            kv[0] = info.Name;
            kv[1] = info.GetValue(null).ToString();
            keyValuePair.Add(kv);
        }
        string[][] rows = new string[keyValuePair.Count][];
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i] = keyValuePair[i];
        }
        int length = rows.GetLength(0);
        string delimiter = ",";

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        for (int index = 0; index < length; index++)
            sb.AppendLine(string.Join(delimiter, rows[index]));

        string filePath = GetPath();

        // CreateText overwrites any earlier file for this language; WriteLine adds one more line
        // break after the last row.
        System.IO.StreamWriter outStream = System.IO.File.CreateText(filePath);
        outStream.WriteLine(sb);
        outStream.Close();
        // Reloads the table from the Resources asset, not from the file just written.
        ChangeLanguage(currentLanguage);
    }

    public static void ChangeLanguage(string languageKey)
    {
        currentLanguageKeyPair.Clear();
        currentLanguage = languageKey;
        PlayerPrefs.SetString(KEY_CURRENT_LANGUAGE, currentLanguage);
        // Splitting on \r and \n with empty entries removed lets CR, LF and CRLF files all load
        // without blank lines.
        string[] lines = new string[GetAllText().Split(new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries).Length];

        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = GetAllText().Split(new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries)[i];
        }
        
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            // Splits at the first comma only, so values may contain commas: "quit,Quit, really?"
            // gives key "quit" and value "Quit, really?".
            string[] keyValue = line.Split(new char[] { ',' }, 2);

            // A line with no comma yields one element, so the index throws and the line is
            // skipped; a repeated key throws ArgumentException from Add, which is not caught.
            try
            {
                currentLanguageKeyPair.Add(keyValue[0], keyValue[1]);
            }
            catch (System.IndexOutOfRangeException e)
            {
                System.Console.Write(e);
                continue;
            }
        }
        GameEvents.OnLanguageChanged();
    }

    public static string GetTextWithVariableKey(string key)
    {
        // Unlike GetTextValue, a missing key throws KeyNotFoundException here and no Arabic or
        // Hebrew fixing is done.
        return currentLanguageKeyPair[key];
    }

        
    public static string GetTextValue(string key)
    {
        string currentTextValue = currentLanguageKeyPair.ContainsKey(key) ? currentLanguageKeyPair[key] : string.Empty;
        if (currentLanguage == Languages.Arabic.ToString() || currentLanguage == Languages.Hebrew.ToString())
        {
            currentTextValue = ArabicSupport.ArabicFixer.Fix(currentTextValue);
        }
        return currentTextValue;
    }

    public static string GetVariablesName(string variable)
    {
        return GetMemberName(() => variable);
    }

    // Function to get the name of the variable as a string
    // Can be convenient if refactoring happens to change the variable name without intelliSense change
    public static string GetMemberName<T>(Expression<System.Func<T>> memberExpression)
    {
        // The lambda body must be a plain member access such as () => someField, which returns
        // "someField"; anything else fails this cast with InvalidCastException.
        MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
        return expressionBody.Member.Name;
    }

    static string GetAllText()
    {
        // Assumes an asset named after currentLanguage exists under Resources/Languages;
        // Resources.Load returns null otherwise.
        return ((TextAsset)Resources.Load("Languages/" + currentLanguage)).text;
    }

    static string GetPath()
    {
        return Application.persistentDataPath + "/" + currentLanguage + ".csv";
    }

}
