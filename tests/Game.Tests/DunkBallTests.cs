using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // DUNK BALL through the player. The flight is deterministic, the bar numbers are random: one tap flies the ball
    // into the right wall's third bar (its fourth in GRAVITY), five quick taps climb through the two upper-right pickup
    // slots (two of the four slots hold a star at the start), a tap a second holds the ball's height. Level 1 has a
    // target of 1 (one basket in Hard): one bar that does not kill brings the finish wall, so a level is replayed until
    // that happens.
    public class DunkBallTests
    {
        const string Tap = "tap 540 1500; ";
        /// <summary>
        /// Five taps 0.12 s apart.
        /// </summary>
        const string Climb = Tap + "wait 0.12; " + Tap + "wait 0.12; " + Tap + "wait 0.12; " + Tap + "wait 0.12; " + Tap;

        static string[] Shows(string output) => output.Split("> show");

        // The number of the given bar (0 at the top) of the right wall, whose numbers are the last texts shown.
        static int RightBar(string show, int bar)
        {
            int[] numbers = Regex.Matches(show, @"text: (\d+)\r?\n").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            // The right wall's six bars take the last 12 texts, two each, with the bar's number
            // first. With 20 numbers, bar 2 is numbers[12].
            return numbers[numbers.Length - 12 + 2 * bar];
        }

        static int Number(string show, string pattern) => int.Parse(Regex.Match(show, pattern).Groups[1].Value);

        // Plays a level (20 attempts at most, then `then`): each attempt is shown before its first tap, `look` seconds
        // after it, and at its end, a tap a second having flown the ball to the finish wall. Returns the shows of the
        // attempts up to the first win, and the output of `then`.
        static (string[][] attempts, string then) PlayLevelUntilWon(string level, float look, string then = "")
        {
            // Each attempt adds three shows: 3i+1 before its first tap, 3i+2 `look` s after it,
            // 3i+3 at its end.
            string attempt = "show; " + Tap + "wait " + look + "; show; wait 0.1; " + Tap + "wait 0.95; " + Tap + "wait 3.5; show; click ReplayButton; wait 1.2; ";
            string output = PlayerRun.Run("click DunkBall; wait 1; click " + level + "; wait 1.5; " + string.Concat(Enumerable.Repeat(attempt, 20)) + then);
            Assert.DoesNotContain("[Exception]", output);
            string[] shows = Shows(output);
            // First throws, and the test fails, if none of the 20 attempts is won.
            int won = Enumerable.Range(0, 20).First(i => shows[3 * i + 3].Contains("text: success"));
            Assert.All(Enumerable.Range(0, won + 1), i => Assert.Contains("text: 0/1", shows[3 * i + 1])); // the HUD starts at score/target
            // `then` is cut from the last Replay click, so it holds the output of the `then`
            // commands.
            return (Enumerable.Range(0, won + 1).Select(i => shows.Skip(3 * i + 1).Take(3).ToArray()).ToArray(), output.Substring(output.LastIndexOf("> click ReplayButton")));
        }

        [Fact]
        public void EndlessRoundEndsOnTheGameOverScreenWithItsScoreItsBestAndItsStarsBanked()
        {
            // Two rounds: one whose stars sit off the climb may end on the first wall before it meets one.
            string[] shows = Shows(PlayerRun.Run("click DunkBall; wait 1; click PlayButton; wait 1; show; " + Climb + "wait 6; show; " +
                                                 "click RestartButton; wait 1; " + Climb + "wait 6; show; " +
                                                 "click GameOverBackButton; wait 1; click MenuHomeButton; wait 1.5; show"));
            // The HUD before the first tap: stars 0, score 0, the two hints, and a count of 4.
            Assert.Matches(@"text: 0\r?\ntext: 0\r?\ntext: TAP TO JUMP\r?\ntext: AIM FOR THE LOWER HEALTH BLOCKS\r?\ntext: 4\r?\n", shows[1]);
            Assert.Contains("RestartButton", shows[2]);
            int score = Number(shows[2], @"text: (\d+)\r?\ntext: BEST \d+");
            Assert.Equal(score, Number(shows[2], @"text: BEST (\d+)"));
            const string roundStars = @"text: BEST \d+\r?\n(?:text: BEST SCORE\r?\n)?text: (\d+)";
            int stars = Number(shows[2], roundStars) + Number(shows[3], roundStars);
            // At least one of the two rounds takes a star.
            Assert.True(stars > 0);
            Assert.Equal(stars, Number(shows[4], @"scene: Menu\r?\n(?:audio: .*\r?\n)?text: (\d+)"));
            Assert.DoesNotContain("[Exception]", string.Concat(shows));
        }

        [Fact]
        public void BarBelowTheCountSubtractsAndScoresOneAtOrAboveItEndsTheRound()
        {
            // Restarting after 0.1 s, so the next round's first show comes before its first tap.
            string round = "show; " + Tap + "wait 0.85; show; wait 5; show; click RestartButton; wait 0.1; ";
            string[] shows = Shows(PlayerRun.Run("click DunkBall; wait 1; click PlayButton; wait 1; " + string.Concat(Enumerable.Repeat(round, 4))));
            for (int i = 1; i + 2 < shows.Length; i += 3)
            {
                int bar = RightBar(shows[i], 2), score = Number(shows[i + 2], @"text: (\d+)\r?\ntext: BEST");
                // A bar below 4 scores its number, and one at or above it ends the round on 0. A
                // bar of 3 scores 3 and leaves a count of 1.
                Assert.Equal(bar < 4 ? bar : 0, score);
                if (bar < 4) Assert.Matches(@"scene: DunkBall\r?\n(?:audio: .*\r?\n)?text: 0\r?\ntext: " + bar + @"\r?\ntext: " + (4 - bar) + @"\r?\n", shows[i + 1]);
                Assert.Contains("RestartButton", shows[i + 2]);
            }
        }

        [Fact]
        public void EasyLevelEndsOnASpikeAndIsWonAtTheFinishWallWhichUnlocksTheNextLevel()
        {
            string[] spiked = Shows(PlayerRun.Run("click DunkBall; wait 1; click LevelEasy1; wait 1.5; " + Climb + "wait 0.08; show; wait 3; show; click ReplayButton; wait 1.5; show"));
            // shows[0] is all output before the first show.
            Assert.Contains("[Android] vibrate", spiked[0]); // the ball broke 0.73 s after the first tap: no wall is that close
            Assert.Contains("text: failed", spiked[2]);
            Assert.Contains("buttons: GameOverHomeButton, ReplayButton", spiked[2]);
            Assert.Contains("text: TAP TO JUMP", spiked[3]);

            var (attempts, then) = PlayLevelUntilWon("LevelEasy1", 0.85f, "click NextLevelButton; wait 1.5; key Escape; wait 0.5; click PauseHomeButton; wait 1.5; show");
            Assert.Contains("NextLevelButton", attempts.Last()[2]);
            Assert.Contains("\"Level Type\":\"Easy\",\"Level Number\":2", then);
            Assert.Contains("text: 004 / ", then);
        }

        [Fact]
        public void MediumLevelInvertsTheGravityAndTheTaps()
        {
            // One tap pushes the ball down into the right wall's fourth bar, where it scores if it does not kill.
            foreach (string[] attempt in PlayLevelUntilWon("LevelMedium1", 0.85f).attempts)
            {
                // Only a non-zero score counts; an attempt whose bar killed stays at 0/1.
                Match score = Regex.Match(attempt[1], @"text: ([1-9]\d*)/1"); // 0/1 until it scores
                // In Medium the tap takes the ball to the fourth bar (index 3).
                if (score.Success) Assert.Equal(RightBar(attempt[0], 3), int.Parse(score.Groups[1].Value));
            }
        }

        [Fact]
        public void HardLevelScoresThroughTheBasket()
        {
            foreach (string[] attempt in PlayLevelUntilWon("LevelHard1", 1.15f).attempts)
                Assert.Contains("text: 1/1", attempt[1]); // before the ball reaches a wall
        }
    }
}
