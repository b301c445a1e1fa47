/*
 * Each test here sends a command script to PlayerRun.Run and checks the printed output. Most tests
 * split that output at each "> show". Element 0 holds everything before the first show. Each later
 * element holds one show's output plus the log of the commands that follow it, up to the next
 * show. Because the class belongs to the "The game's statics" xunit collection, it never runs in
 * parallel with other classes in that collection. The last test calls
 * LevelManager.GetNextLevelInfo directly, without the player.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The game scenes' shared screens: mode home, HUD, pause, game over and tutorial, through the player.
    // A PASS THE LINE run ends by itself: the line dies about 5 s after the last tap.
    [Collection("The game's statics")]
    public class GameScreenTests
    {
        // The output of each `show`, in order.
        static string[] Shows(string output) => output.Split("> show");

        [Fact]
        public void ModeHomeShowsTheModeTheUnlockedCounterAndTwelveLevelsOfEachType()
        {
            string output = PlayerRun.Run("click DunkBall; wait 1; show");
            Assert.Contains("scene: DunkBall", output);
            Assert.Contains("text: DUNK BALL", output);
            // The total line reads 036, which is three level types of twelve each. The \r?\n lets
            // the pattern match with either line ending.
            Assert.Matches("text: 003 / \r?\ntext: 036", output);
            // Each type's level buttons are counted by name, for example LevelEasy1 up to
            // LevelEasy12.
            foreach (string type in new[] { "Easy", "Medium", "Hard" })
                Assert.Equal(12, Regex.Matches(output, "Level" + type + @"\d+").Count);
            Assert.Contains("PlayButton", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void PlayFadesIntoTheHudAndStartsAnEndlessRun()
        {
            // The first show comes right after the click, before the fade ends, so the home and
            // its PlayButton are still listed there. The HUD is checked a second later.
            string[] shows = Shows(PlayerRun.Run("click DunkBall; wait 1; click PlayButton; show; wait 1; show"));
            Assert.Contains("PlayButton", shows[1]);
            Assert.Contains("[Kochava] Played Infinite Game Play", shows[1]);
            Assert.Matches(@"text: 0\r?\ntext: 0\r?\ntext: TAP TO JUMP", shows[2]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[2]);
        }

        [Fact]
        public void ALockedLevelRefusesAndAnUnlockedOneStarts()
        {
            // LevelMedium2 is refused before any show, so its vibrate line lands in element 0. The
            // click on LevelMedium1 follows the first show, so its start event is logged in
            // element 1.
            string[] shows = Shows(PlayerRun.Run("click DunkBall; wait 1; click LevelMedium2; wait 1; show; click LevelMedium1; wait 1; show"));
            Assert.Contains("[Android] vibrate", shows[0]);
            Assert.DoesNotContain("Played Level Game Play", shows[0]);
            Assert.Contains("PlayButton", shows[1]);
            Assert.Contains("[Kochava] Played Level Game Play {\"Mode\":\"DunkBall\",\"Level Type\":\"Medium\",\"Level Number\":1", shows[1]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[2]);
        }

        [Fact]
        public void PauseStopsTheRunResumeCountsDownAndHomeEndsTheLevel()
        {
            // Ten seconds paused is twice the idle line's roughly 5 s of life. If the pause did
            // not stop the run, the game-over buttons would already be listed.
            string[] shows = Shows(PlayerRun.Run("click PassTheLine; wait 1; click PlayButton; wait 1; click PauseButton; wait 10; show"));
            Assert.Contains("text: PAUSED", shows[1]);
            Assert.DoesNotContain("GameOverBackButton", shows[1]); // 10 s paused, and the idle line is still alive

            // After Resume, the countdown is sampled every 0.6 s: 3, then 2, then 1. A further
            // second later the HUD is back. Escape then pauses again, and PauseHomeButton returns
            // to the mode home.
            shows = Shows(PlayerRun.Run("click BumpyWheel; wait 1; click LevelEasy1; wait 1; click PauseButton; wait 0.5; show; " +
                "click PauseResumeButton; wait 0.6; show; wait 0.6; show; wait 0.6; show; wait 1; show; key Escape; wait 0.5; show; click PauseHomeButton; wait 1.5; show"));
            Assert.Contains("text: PAUSED", shows[1]);
            Assert.Contains("text: 3", shows[2]);
            Assert.Contains("text: 2", shows[3]);
            Assert.Contains("text: 1", shows[4]);
            Assert.DoesNotContain("PAUSED", shows[5]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[5]);
            Assert.Contains("text: PAUSED", shows[6]);
            Assert.Contains("text: 003 / ", shows[7]);
            Assert.Contains("PlayButton", shows[7]);
        }

        [Fact]
        public void GameOverShowsTheResultAndTheButtonsThatFit()
        {
            // Nine seconds is enough for an untouched endless line to die, which brings the
            // endless game-over screen with its Revival button.
            string[] shows = Shows(PlayerRun.Run("click PassTheLine; wait 1; click PlayButton; wait 9; show; click RestartButton; show"));
            Assert.Contains("text: BEST ", shows[1]);
            Assert.Contains("buttons: GameOverHomeButton, RestartButton, RevivalButton, GameOverBackButton", shows[1]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[2]);

            // a level ends won or lost as the line goes: next level after a win, replay after a loss
            shows = Shows(PlayerRun.Run("click PassTheLine; wait 1; click LevelEasy1; wait 12; show; click NextLevelButton; click ReplayButton; wait 1; show"));
            Assert.Contains("text: 001", shows[1]);
            bool won = shows[1].Contains("text: success");
            Assert.True(won || shows[1].Contains("text: failed"));
            Assert.Contains(won ? "GameOverHomeButton, NextLevelButton, GameOverBackButton" : "GameOverHomeButton, ReplayButton, GameOverBackButton", shows[1]);
            Assert.Contains("\"Level Type\":\"Easy\",\"Level Number\":" + (won ? 2 : 1), shows[1]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[2]);
            Assert.DoesNotContain("[Exception]", string.Concat(shows));
        }

        [Fact]
        public void TutorialStartShowsTheTutorialAndItsEndReloadsTheHome()
        {
            string[] shows = Shows(PlayerRun.Run("click PassTheLine; wait 1; click TutorialStartButton; wait 0.5; show; click TutorialEndButton; wait 1; show"));
            Assert.Contains("text: tutorial", shows[1]);
            Assert.Matches(@"buttons: TutorialEndButton\r?\n", shows[1]);
            Assert.Contains("text: 003 / ", shows[2]);
            Assert.Contains("TutorialStartButton", shows[2]);
        }

        [Fact]
        public void BackKeyGoesFromGameOverToTheHomeThenToTheMenu()
        {
            // Escape steps back twice, from game over to the mode home and then to the menu.
            // Reopening PassTheLine afterwards must show its home, not the old game-over screen.
            string[] shows = Shows(PlayerRun.Run("click PassTheLine; wait 1; click PlayButton; wait 9; key Escape; wait 1; show; key Escape; wait 1; show; " +
                "click PassTheLine; wait 1; show; click TutorialStartButton; key Escape; wait 1; show"));
            Assert.Contains("text: 003 / ", shows[1]);
            Assert.Contains("scene: Menu", shows[2]);
            Assert.Contains("text: 003 / ", shows[3]); // the game-over screen shows once, after its round
            Assert.Contains("text: 003 / ", shows[4]); // in the tutorial, the key reloads the home
            Assert.Contains("TutorialStartButton", shows[4]);
        }

        [Fact]
        public void NextLevelRunsThroughEasyMediumAndHardAndStaysOnTheLast()
        {
            // Easy 1 goes to Easy 2. The twelfth level of a type goes to level 1 of the next type.
            // Hard 12 has nothing after it, so it stays Hard 12.
            Assert.Equal("Easy2", Next(LevelType.Easy, 1));
            Assert.Equal("Medium1", Next(LevelType.Easy, 12));
            Assert.Equal("Hard1", Next(LevelType.Medium, 12));
            Assert.Equal("Hard12", Next(LevelType.Hard, 12));
        }

        /// <summary>
        /// The result is the type's enum name followed by its number, so Easy and 2 give "Easy2".
        /// </summary>
        static string Next(LevelType type, int number)
        {
            LevelInfo next = LevelManager.GetNextLevelInfo(new LevelInfo { levelType = type, levelNumber = number });
            return next.levelType.ToString() + next.levelNumber;
        }
    }
}
