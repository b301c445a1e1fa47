/*
 * Starts the console player once or twice per test and checks the menu's work from its printed
 * trace: texts, ordered button lists, scene names, audio tracks and lines for platform calls. Runs
 * without a data folder begin from defaults. Tests about restarts pass the same folder to two
 * runs, so the second run reads what the first saved. Splitting an output on "> show" puts
 * whatever came before the first show at index 0, and each show's report plus the commands up to
 * the next show at the following index.
 */
using Xunit;

namespace Game.Tests
{
    // The menu's jobs, through the player.
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheModesTheStarBalanceAndTheHomeButtons()
        {
            string output = PlayerRun.Run("wait 0.1; show");
            foreach (string mode in new[] { "PASS THE LINE", "DIP DOP", "BUMPY WHEEL", "DUNK BALL" })
                Assert.Contains("text: " + mode, output);
            // A new data folder holds no stars, so the balance reads 0.
            Assert.Contains("text: 0", output);
            // Checking the whole list at once checks its order too, left to right as the player
            // prints it.
            Assert.Contains("buttons: PassTheLine, DipDop, BumpyWheel, DunkBall, SettingsButton, LikeButton, LeaderboardButton, AchievementsButton", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void ChoosingAModeFadesIntoItsScene()
        {
            // The first show comes right after the click, so it still reports the menu; the scene
            // changes during the following second.
            string output = PlayerRun.Run("wait 0.1; click BumpyWheel; show; wait 1; show");
            Assert.Contains("[Kochava] Mode Switched", output);
            // (?s) lets .* cross lines, so the match needs Menu before the wait's echo and
            // Degree360 after it.
            Assert.Matches("(?s)scene: Menu.*> wait 1.*scene: Degree360", output);
        }

        [Fact]
        public void SettingsHoldAfterARestartUntilTheGameDataIsReset()
        {
            string data = PlayerRun.NewDataFolder();
            PlayerRun.Run("wait 0.1; click SettingsButton; click SoundButton; click MusicButton; click VibrationButton; click Track3; " +
                          "click LanguageButton; click French", data);

            // This run clicks Music and Vibration again, which turns them back on. Sound off,
            // Track3 and French must have survived the restart.
            string output = PlayerRun.Run("wait 0.1; click SettingsButton; click MusicButton; click VibrationButton; wait 1; show; " +
                                          "click ResetGameDataButton; wait 1; click SettingsButton; wait 0.1; show", data);
            string[] shows = output.Split("> show");
            Assert.Contains("SoundButton [sound_off], MusicButton [music_on]", shows[1]);
            Assert.Contains("audio: track_background_2", shows[1]);
            Assert.Contains("text: RÉGLAGES", shows[1]);
            Assert.Contains("[Android] vibrate", shows[0]); // vibration was off, the click turned it on

            // the reloaded menu shows what is saved after the reset: the defaults, with no restart
            Assert.Contains("SoundButton [sound_on], MusicButton [music_on]", shows[2]);
            Assert.Contains("audio: track_background_0", shows[2]);
            Assert.Contains("text: SETTINGS", shows[2]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void ChoosingALanguageChangesTheTextsNowAndOnTheNextStart()
        {
            string data = PlayerRun.NewDataFolder();
            string output = PlayerRun.Run("wait 0.1; click SettingsButton; click LanguageButton; show; click French; show", data);
            Assert.Contains("English, French, LanguageCloseButton", output);
            // The French title must appear after the click's echo, in the same run.
            Assert.Matches("(?s)> click French.*text: RÉGLAGES", output);

            // A second run on the same folder starts in French.
            output = PlayerRun.Run("wait 0.1; show", data);
            Assert.Contains("text: RÉGLAGES", output);
            Assert.Contains("text: CLASSEMENT", output);
        }

        [Fact]
        public void BackKeyClosesAViewThenAsksBeforeQuitting()
        {
            // Escape first closes the language view, then opens the quit prompt. After No, a third
            // Escape opens the prompt again and Yes quits.
            string output = PlayerRun.Run("wait 0.1; click SettingsButton; click LanguageButton; key Escape; show; " +
                                          "key Escape; wait 1; show; click ExitNoButton; wait 1; show; " +
                                          "key Escape; wait 1; click ExitYesButton; show");
            string[] shows = output.Split("> show");
            Assert.DoesNotContain("LanguageCloseButton", shows[1]);
            Assert.Contains("text: Quit The Game ?", shows[2]);
            Assert.Contains("ExitYesButton, ExitNoButton", shows[2]);
            // The prompt opened by the third Escape is answered with Yes, and no show runs while
            // it is up.
            Assert.DoesNotContain("buttons: ExitYesButton", shows[3]);
            Assert.Contains("[Application.Quit]", shows[3]);
            Assert.Equal(4, shows.Length); // the player ended before the last show

            // In a mode scene, Escape leads back to the Menu scene within a second.
            output = PlayerRun.Run("wait 0.1; click DunkBall; wait 1; show; key Escape; wait 1; show");
            Assert.Matches("(?s)scene: DunkBall.*> key Escape.*scene: Menu", output);
        }

        [Fact]
        public void LikeLeaderboardAndAchievementsReachTheirServices()
        {
            // Each button prints one line: the like button opens a web page, and the other two
            // call the social service.
            string output = PlayerRun.Run("wait 0.1; click LikeButton; click LeaderboardButton; click AchievementsButton");
            Assert.Contains("[OpenURL] https://www.facebook.com/", output);
            Assert.Contains("[Social] show leaderboard", output);
            Assert.Contains("[Social] show achievements", output);
        }
    }
}
