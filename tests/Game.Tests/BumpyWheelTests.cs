using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // BUMPY WHEEL's jobs, through the player: holding the screen right of its centre turns the wheel one way, left
    // of it the other. The ball's path is the same on every run; the blocks' numbers and colours are drawn at random.
    public class BumpyWheelTests
    {
        /// <summary>
        /// Opens the mode's home from the menu and waits 1.5 s for it to load before the first
        /// command of each test.
        /// </summary>
        const string Open = "wait 0.1; click BumpyWheel; wait 1.5; ";

        [Fact]
        public void EndlessRoundEndsOnTheGameOverScreenBanksItsStarsAndRestarts()
        {
            string output = PlayerRun.Run(Open + "click PlayButton; wait 1; show; hold 120 900 700; wait 2; show; " +
                "click RestartButton; wait 1; show; hold 120 900 700; wait 2; show; click GameOverHomeButton; wait 2; show");
            // The HUD before the first turn: the round's stars, the score, then the hint.
            Assert.Contains("text: 0\ntext: 0\ntext: AIM FOR THE LOWER HEALTH BLOCKS", output);
            // The game-over screen shows the score, "BEST" and the best, a "BEST SCORE" line only
            // on a new best, then the round's stars.
            Match over = Regex.Match(output, @"text: (\d+)\ntext: BEST (\d+)\n(?:text: BEST SCORE\n)?text: (\d+)\n");
            Assert.True(over.Success, output);
            // The first round is its own best, so its score and best are equal.
            Assert.Equal(over.Groups[1].Value, over.Groups[2].Value);
            // A restart logs a new endless play and returns to the HUD.
            Assert.Matches(@"(?s)> click RestartButton.*Played Infinite Game Play.*buttons: PauseButton", output);
            Match second = over.NextMatch();
            // Both rounds' stars are added to the menu's balance, e.g. 3 and 2 show 5 there.
            int banked = int.Parse(over.Groups[3].Value) + int.Parse(second.Groups[3].Value);
            Assert.Matches("scene: Menu\n(audio: .*\n)?text: " + banked + "\n", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void EasyLevelEndsOnASpikeAndIsWonByScoringItsTarget()
        {
            // Turning left for half a second brings the spike under the ball's first fall. Without turning, the
            // ball's first block is below its count four times in five: the level is replayed until it is won.
            string replay = "click ReplayButton; wait 1.5; tap 900 700; wait 8; ";
            string output = PlayerRun.Run(Open + "click LevelEasy1; wait 1.5; show; hold 0.5 200 700; wait 3; show; " +
                replay + replay + replay + replay + replay + "show; click NextLevelButton; wait 1.5; show");
            Assert.Contains("text: 0/1", output);
            Assert.Matches(@"(?s)> hold 0.5 200 700.*text: SKIPPING SPIKE\ntext: 001\ntext: failed\n.*ReplayButton", output);
            Assert.Matches(@"(?s)text: 001\ntext: success\n.*NextLevelButton.*> click NextLevelButton.*text: 0/2", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void MediumLevelScoresEachBounceAndFinishesOnce()
        {
            string output = PlayerRun.Run(Open + "click LevelMedium1; wait 1.5; tap 900 700; wait 10; show; " +
                "click NextLevelButton; wait 1.5; show; tap 900 700; wait 2; show; wait 12; show");
            Assert.Matches(@"(?s)text: BLINK\ntext: 001\ntext: success\n.*text: 0/2\n.*text: 1/2\n.*text: BLINK\ntext: 002\ntext: success", output);
            // The ball keeps bouncing after the win, yet the level's completion is logged once.
            Assert.Single(Regex.Matches(output, "Completed Level .*\"Level Number\":1,"));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void HardLevelIsWonByBouncingToItsTarget()
        {
            // Turning left a fifth of a second puts a gap between the blocks under the ball's first bounce.
            string output = PlayerRun.Run(Open + "click LevelHard1; wait 1.5; show; hold 0.22 200 700; wait 8; show");
            Assert.Contains("text: 0/1", output);
            Assert.Matches(@"(?s)text: COLOR MATCH\ntext: 001\ntext: success\n.*NextLevelButton", output);
            Assert.DoesNotContain("[Exception]", output);
        }
    }
}
