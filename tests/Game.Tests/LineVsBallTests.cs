using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // PASS THE LINE through the player. The line starts in the right lane, 3 below the first platform, and climbs 4
    // a second (a level starts 0.2 s after its button); each platform is 8 high: a circle in the right lane at 2, a
    // +N ball and (6 higher) a circle in the left lane, and a line between the lanes from 4.5 to 7.5. Taps at these
    // heights keep the line off every circle and line: -1.8 (to the left), 2.9 (right), 7.9 (left), 10.8 (right).
    public class LineVsBallTests
    {
        /// <summary>
        /// At 4 a second, the first tap (0.5 s, so 0.3 s into the level) meets the line at -3 + 1.2
        /// = -1.8. The later waits move it about 4.6, 4.8 and 2.8 higher, to the other heights
        /// listed above.
        /// </summary>
        const string Dodge = "wait 0.5; tap; wait 1.15; tap; wait 1.2; tap; wait 0.7; tap";

        /// <summary>
        /// "show" is echoed as "&gt; show". Element 0 holds what came before the first show, and
        /// element n the output of the nth show.
        /// </summary>
        static string[] Shows(string output) => output.Split("> show");

        [Fact]
        public void AnIdleEndlessRoundScoresItsCirclesEndsOnTheGameOverScreenAndRestarts()
        {
            // Eight seconds are enough for the untouched line to meet a circle and end the round.
            // The second show follows the restart.
            string output = PlayerRun.Run("click PassTheLine; wait 1; click PlayButton; wait 8; show; click RestartButton; show");
            string[] shows = Shows(output);
            // The score line sits just above the BEST line. The optional \r lets the match work
            // with either line ending.
            Match score = Regex.Match(shows[1], @"text: (\d+)\r?\ntext: BEST (\d+)");
            Assert.True(score.Success && int.Parse(score.Groups[1].Value) > 0, shows[1]);
            Assert.Contains("RestartButton", shows[1]);
            Assert.Matches(@"buttons: PauseButton\r?\n", shows[2]);
            // Two rounds are played: the one that ended and the one the restart began.
            Assert.Equal(2, Regex.Matches(output, "Played Infinite Game Play").Count);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AnEasyLevelPassedToTheFinishLineIsWonAndTheNextLevelPlays()
        {
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelEasy1; " + Dodge + "; wait 5; show; click NextLevelButton; wait 1");
            // Carriage returns are dropped so that the "\n"-joined expectation holds whatever line
            // ending the player prints.
            Assert.Contains("text: SKIP THE LINE\ntext: 001\ntext: success", Shows(output)[1].Replace("\r", ""));
            Assert.Contains("\"Level Type\":\"Easy\",\"Level Number\":2", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AMediumLevelIsWonWhenTheLineReachesZero()
        {
            // level 1 starts with 3 and every circle takes 1: the untouched line empties on three right-lane circles
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelMedium1; wait 11; show");
            // The right-lane circles sit at 2, 10 and 18. Reaching 18 from -3 takes 21 / 4 = 5.25
            // s, and the 11 s wait leaves time for the success screen.
            Assert.Contains("text: MAKE ME ZERO\ntext: 001\ntext: success", output.Replace("\r", ""));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AHardLevelIsWonHittingACircleOfTheLinesOwnColour()
        {
            // the line and the first circle (right lane) share the first colour; the rest are dodged
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelHard1; wait 2.9; tap; wait 0.7; tap; wait 7; show");
            Assert.Contains("text: COLOR SWITCH\ntext: 001\ntext: success", output.Replace("\r", ""));
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void AHardLevelEndsOnACircleOfAnotherColour()
        {
            // Only the failed outcome is checked here.
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelHard1; wait 0.5; tap; wait 7; show");
            Assert.Contains("text: COLOR SWITCH\ntext: 001\ntext: failed", output.Replace("\r", ""));
        }

        [Fact]
        public void AnEasyLevelEndsWhenTheLineTouchesALineAndReplays()
        {
            // from the right lane into the line at 7, the next circle is 3 higher: only the line can have ended it
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelEasy1; wait 0.5; tap; wait 1.15; tap; wait 1; tap; wait 1.45; show; click ReplayButton; wait 1");
            // The Shows element is taken from before the replay, so the success screen of a later
            // attempt cannot match.
            Assert.Contains("text: SKIP THE LINE\ntext: 001\ntext: failed", Shows(output)[1].Replace("\r", ""));
            // The trailing comma keeps Level Number 10 and above from matching. One event comes
            // from the first play and one from the replay.
            Assert.Equal(2, Regex.Matches(output, "\"Level Type\":\"Easy\",\"Level Number\":1,").Count);
        }
    }
}
