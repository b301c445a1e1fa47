using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // DIP DOP's jobs, through the player: the menu's DipDop button, then the mode's home in Scenes.PogoJump.
    // A level starts 0.2 s after its button (the fade); bar numbers and pickups are drawn at random, so the
    // assertions hold whatever the draw.
    public class DipDopTests
    {
        /// <summary>
        /// Every test starts on the DipDop mode home; `data` is passed on to PlayerRun.Run as it
        /// stands.
        /// </summary>
        static string Play(string commands, string data = null) => PlayerRun.Run("wait 0.1; click DipDop; wait 1; " + commands, data);

        // The numbers on screen at each `show`, in the order printed: in play the round's stars, the score, the ball's
        // count, then the numbers on the bars and balls.
        static int[][] Numbers(string output) => output.Split("> show").Skip(1).Select(show =>
            Regex.Matches(show, @"^text: (\d+)$", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToArray()).ToArray();

        [Fact]
        public void EndlessRoundEndsOnTheGameOverScreenWithScoreBestAndTheStarsBanked()
        {
            // A dive at once, then the ball lands on every bar in its way until its count runs out.
            string output = Play("click PlayButton; wait 0.2; tap; wait 12; show; click GameOverBackButton; wait 1; click MenuHomeButton; wait 1; show");
            Match over = Regex.Match(output, @"text: (\d+)\ntext: BEST (\d+)\n(?:text: BEST SCORE\n)?text: (\d+)\n");
            Assert.True(over.Success, output);
            Assert.Contains("buttons: GameOverHomeButton, RestartButton", output);
            Assert.Equal(over.Groups[1].Value, over.Groups[2].Value);
            // The second show is the menu, and its first number is the star balance.
            Assert.Equal(int.Parse(over.Groups[3].Value), Numbers(output)[1][0]); // the menu's balance: the round's stars
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void EasySpringJumpIsWonOnTheFinishAndUnlocksTheNextLevel()
        {
            // Level 1: a safe pillar, a pillar numbered above the count, a safe pillar with a ball over its gap. A short
            // jump, a long one over the second pillar (taking the ball), a short one across the finish line.
            string output = Play("click LevelEasy1; wait 0.6; hold 0.4; wait 1.2; hold 1; wait 1.5; hold 0.25; wait 3.5; show; click GameOverBackButton; wait 1; show");
            Assert.Contains("text: SPRING JUMP\ntext: 001\ntext: success", output);
            Assert.Contains("buttons: GameOverHomeButton, NextLevelButton", output);
            // A win raises the unlocked counter from 003 to 004.
            Assert.Contains("text: 004 / ", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void ASpringLevelEndsOnABarAtOrAboveTheCountOrWhenTheNextJumpComesTooLate()
        {
            string output = Play("click LevelEasy1; wait 0.6; hold 0.4; wait 1.2; hold 0.25; wait 3; show");
            Assert.Contains("text: 001\ntext: failed", output); // sooner than the camera's 3.5 s

            // Without a second jump the level is still in play at 3 s and has failed by 5 s.
            output = Play("click LevelEasy1; wait 0.6; hold 0.4; wait 3; show; wait 2; show");
            string[] shows = output.Split("> show");
            Assert.Contains("buttons: PauseButton", shows[1]);
            Assert.Contains("text: 001\ntext: failed", shows[2]);
        }

        [Fact]
        public void MediumStairsAreWonOnTheFinishLine()
        {
            string output = Play("click LevelMedium1; wait 4.5; tap; wait 6; show");
            Assert.Contains("text: STAIRS\ntext: 001\ntext: success", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void ABarBelowTheCountSubtractsAndScoresAndABallAddsItsPoints()
        {
            // STAIRS 1: the first landing is on the top step (a safe number), the ball over the second step comes next.
            int[][] numbers = Numbers(Play("click LevelMedium1; wait 2.5; show; wait 0.9; show"));
            // Index 0 is the stars, 1 the score, 2 the count, and 7 the points of the ball over
            // the second step.
            int score = numbers[0][1], count = numbers[0][2], ballPoints = numbers[0][7];
            Assert.InRange(score, 1, 2);
            // The count starts at 4, and a bar below it subtracts its number and scores it: a bar
            // of 2 gives score 2 and count 2.
            Assert.Equal(4 - score, count);
            // Taking the ball adds its points to the count.
            Assert.Equal(count + ballPoints, numbers[1][2]);
        }

        [Fact]
        public void HardPerfectLandingBarsNeitherKillNorScoreAndTheFinishLineWins()
        {
            // Level 1: the ball lands on a bar numbered at least 6, then dives onto the next platform's first bar.
            string output = Play("click LevelHard1; wait 2.6; show; wait 0.7; tap; wait 5; show");
            int[] atLanding = Numbers(output)[0];
            // A perfect-landing bar numbered at or above the count scores nothing and does not end
            // the level.
            Assert.Equal(0, atLanding[1]);
            Assert.True(atLanding.Last() >= 6, output);
            Assert.Contains("text: PERFECT LANDING\ntext: 001\ntext: success", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void LinesAndSpikesEndALevel()
        {
            Assert.Contains("text: 001\ntext: failed", Play("click LevelHard1; wait 6; show")); // no dive: into a line
            Assert.Contains("text: 001\ntext: failed", Play("click LevelHard1; wait 1.7; tap; wait 3; show")); // onto the spike
        }

        [Fact]
        public void GameOverScreenRestartsReplaysAndGoesToTheNextLevel()
        {
            string output = Play("click LevelHard1; wait 6; click ReplayButton; wait 3.3; tap; wait 5; click NextLevelButton; wait 1; show");
            // Replay logs a second play of Hard 1, and NextLevelButton logs Hard 2.
            Assert.Equal(2, Regex.Matches(output, "Played Level Game Play .*\"Level Type\":\"Hard\",\"Level Number\":1,").Count);
            Assert.Contains("\"Level Type\":\"Hard\",\"Level Number\":2,", output);

            // Without a tap the endless round is over within 12 s.
            output = Play("click PlayButton; wait 12; click RestartButton; wait 1; show");
            Assert.Equal(2, Regex.Matches(output, "Played Infinite Game Play").Count);
            Assert.Contains("buttons: PauseButton", output);
        }
    }
}
