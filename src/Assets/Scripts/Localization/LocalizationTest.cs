/*
 * Fills a UI Text with the translated values of a fixed list of keys, one per line, so every
 * string of the loaded language can be checked at once. It reads through Localize.GetTextValue, so
 * it relies on Localize having already filled its table, which Localize's Awake does before this
 * Start runs when both are in the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationTest : MonoBehaviour {
    /// <summary>
    /// Target label; must be assigned in the Inspector, or the assignment at the end of Start
    /// throws a NullReferenceException.
    /// </summary>
    public Text text;
    /// <summary>
    /// Holds the joined result only between building it and assigning it; nothing else reads it.
    /// </summary>
    private string allTexts;
    /// <summary>
    /// Runs once, so the label keeps the language active at that moment and is not refreshed by any
    /// later Localize.ChangeLanguage call in this class.
    /// </summary>
    void Start() {
        // Keys missing from the current table come back as empty strings, so they show as blank
        // lines rather than errors, and no newline follows the last entry. For Arabic or Hebrew
        // each value has already been passed through ArabicFixer by GetTextValue.
        allTexts =
            Localize.GetTextValue("achievement") + "\n" +
            Localize.GetTextValue("aim_for_the_lower_health") + "\n" +
            Localize.GetTextValue("back") + "\n" +
            Localize.GetTextValue("challenge") + "\n" +
            Localize.GetTextValue("collect") + "\n" +
            Localize.GetTextValue("comeback_everyday_to_collect") + "\n" +
            Localize.GetTextValue("comeback_everyday_to_get") + "\n" +
            Localize.GetTextValue("comeback_everyday_to_spin") + "\n" +
            Localize.GetTextValue("comeback_tomorrow") + "\n" +
            Localize.GetTextValue("congratulation") + "\n" +
            Localize.GetTextValue("coming_soon") + "\n" +
            Localize.GetTextValue("daily_gift") + "\n" +
            Localize.GetTextValue("day") + "\n" +
            Localize.GetTextValue("enjoying_the_game_if_you_have_a_minute") + "\n" +
            Localize.GetTextValue("exit") + "\n" +
            Localize.GetTextValue("failed") + "\n" +
            Localize.GetTextValue("free") + "\n" +
            Localize.GetTextValue("free_spin") + "\n" +
            Localize.GetTextValue("home") + "\n" +
            Localize.GetTextValue("hour") + "\n" +
            Localize.GetTextValue("incomplete_level") + "\n" +
            Localize.GetTextValue("language") + "\n" +
            Localize.GetTextValue("language_small") + "\n" +
            Localize.GetTextValue("leaderboard") + "\n" +
            Localize.GetTextValue("level") + "\n" +
            Localize.GetTextValue("like") + "\n" +
            Localize.GetTextValue("minute") + "\n" +
            Localize.GetTextValue("music") + "\n" +
            Localize.GetTextValue("next") + "\n" +
            Localize.GetTextValue("no") + "\n" +
            Localize.GetTextValue("no_ads") + "\n" +
            Localize.GetTextValue("no_thanks") + "\n" +
            Localize.GetTextValue("oops") + "\n" +
            Localize.GetTextValue("paused") + "\n" +
            Localize.GetTextValue("purchase") + "\n" +
            Localize.GetTextValue("quit_the_game") + "\n" +
            Localize.GetTextValue("rate") + "\n" +
            Localize.GetTextValue("rate_us") + "\n" +
            Localize.GetTextValue("removed_advertisements") + "\n" +
            Localize.GetTextValue("replay") + "\n" +
            Localize.GetTextValue("restore_all_items") + "\n" +
            Localize.GetTextValue("resume") + "\n" +
            Localize.GetTextValue("second_chance") + "\n" +
            Localize.GetTextValue("seconds") + "\n" +
            Localize.GetTextValue("settings") + "\n" +
            Localize.GetTextValue("sound") + "\n" +
            Localize.GetTextValue("stars") + "\n" +
            Localize.GetTextValue("stats") + "\n" +
            Localize.GetTextValue("store") + "\n" +
            Localize.GetTextValue("success") + "\n" +
            Localize.GetTextValue("tap") + "\n" +
            Localize.GetTextValue("tap_to_bounce") + "\n" +
            Localize.GetTextValue("tap_to_jump") + "\n" +
            Localize.GetTextValue("tap_to_switch") + "\n" +
            Localize.GetTextValue("there_was_a_problem_during_restore") + "\n" +
            Localize.GetTextValue("to_rotate_left") + "\n" +
            Localize.GetTextValue("to_rotate_right") + "\n" +
            Localize.GetTextValue("today") + "\n" +
            Localize.GetTextValue("wheel") + "\n" +
            Localize.GetTextValue("yes") + "\n" +
            Localize.GetTextValue("you_won");

        // Replaces whatever the label held with the whole block in one assignment.
        text.text = allTexts;
    }
}
