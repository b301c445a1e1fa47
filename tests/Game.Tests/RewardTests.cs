/*
 * Checks video rewards, ads, the daily gift, the fortune wheel, the daily challenge and the rate
 * offer through the player. Tests seed PlayerPrefs.txt in a fresh data folder to set counters and
 * past times, then read the file after the run to see what was saved. Times are stored as
 * DateTime.ToBinary values counted back from now, so 23 and 25 hours fall on either side of a full
 * day. Carriage returns are stripped before splitting, so patterns can use \n.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The rewards and offers through the player: video rewards, ads, the daily gift, the fortune wheel, the daily
    // challenge and the rate. The game reads DateTime.Now: the days are moved in the saved PlayerPrefs.txt.
    public class RewardTests
    {
        /// <summary>
        /// An endless PassTheLine round with no input. After the 8 s wait, the commands that follow
        /// find its game-over screen.
        /// </summary>
        const string EndlessRound = "click PassTheLine; wait 1; click PlayButton; wait 8; ";
        /// <summary>
        /// The rate flow opens this store page, both from the rate popup and from the menu's rate
        /// button.
        /// </summary>
        const string StoreUrl = "[OpenURL] https://play.google.com/store/apps/details?id=com.ralvetro.twistedblockz";

        static string[] Shows(string output) => output.Replace("\r", "").Split("> show");

        // A data folder whose PlayerPrefs hold these "key=value" (a value in quotes is a string)
        static string Data(params string[] prefs)
        {
            string data = PlayerRun.NewDataFolder();
            File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), Array.ConvertAll(prefs, p =>
            {
                // For example "KEY_LAST_GIFT_DAY=3" becomes "i\tKEY_LAST_GIFT_DAY\t3". A value
                // from HoursAgo is quoted, so it becomes an "s" line with the quotes trimmed.
                string[] kv = p.Split('=');
                return (kv[1].StartsWith("\"") ? "s\t" : "i\t") + kv[0] + "\t" + kv[1].Trim('"');
            }));
            return data;
        }

        /// <summary>
        /// ToBinary packs the ticks and the local kind into one long; the quotes make Data save it
        /// as a string.
        /// </summary>
        static string HoursAgo(double hours) => "\"" + DateTime.Now.AddHours(-hours).ToBinary() + "\"";

        static string Prefs(string data) => File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));

        [Fact]
        public void AWatchedVideoGivesTwentyFiveStars()
        {
            string output = PlayerRun.Run("wait 0.5; click WatchVideoButton; wait 1; show; click CurrencyCollectButton; wait 3; show");
            string[] shows = Shows(output);
            Assert.Contains("[Kochava] Video View {\"Scene\":\"Menu\"}", output);
            Assert.Contains("text: You won 25 stars", shows[1]);
            // The trailing \n keeps the balance from matching a longer number such as 250.
            Assert.Contains("text: 25\n", shows[2]);
            Assert.Contains("VideoSuccessButton", shows[2]);
            Assert.DoesNotContain("WatchVideoButton", shows[2]);
        }

        [Fact]
        public void TheFourthFailOfALevelOffersASkipThatPlaysTheNextLevel()
        {
            // three fails counted before; the fourth is the first game over of this run
            string data = Data("key_level_failed_count_linevsballEasy1=3");
            string output = PlayerRun.Run("click PassTheLine; wait 1; click LevelEasy1; wait 0.5; tap; wait 1.15; tap; wait 1; tap; wait 1.45; " +
                                          "show; click SkipLevelButton; wait 1", data);
            Assert.Contains("buttons: GameOverHomeButton, ReplayButton, SkipLevelButton", Shows(output)[1]);
            Assert.Matches("(?s)> click SkipLevelButton.*\"Level Type\":\"Easy\",\"Level Number\":2", output);
            // Saved keys for PassTheLine levels are prefixed linevsball, as in the seeded fail
            // count.
            Assert.Contains("linevsball_level_Easy2\t1", Prefs(data));
        }

        [Fact]
        public void ARoundEndsWithAnInterstitial()
        {
            Assert.Contains("[AppLovin] interstitial shown", PlayerRun.Run(EndlessRound + "show"));
        }

        [Fact]
        public void RevivalTimesOutOrResumesFromTheLastScoreAfterTheCountdown()
        {
            // After the round's game over, the revival prompt is open at 2 s and gone at 6 s.
            // Reopened and accepted, it plays a video and leaves the game paused. Once resumed,
            // play runs for 11 s more.
            string output = PlayerRun.Run(EndlessRound + "click RevivalButton; wait 2; show; wait 4; show; " +
                                          "click RevivalButton; click RevivalYesButton; wait 1; show; click PauseResumeButton; wait 3; show; wait 8; show");
            string[] shows = Shows(output);
            Assert.Contains("text: RESUME GAME?", shows[1]);
            Assert.DoesNotContain("buttons: RevivalYesButton", shows[2]);
            Assert.Contains("[AppLovin] rewarded video shown", output);
            Assert.Contains("text: PAUSED", shows[3]);
            Assert.Contains("buttons: PauseButton\n", shows[4]);
            // The score is the number printed just before the BEST line; the resumed run must end
            // higher.
            int last = int.Parse(Regex.Match(shows[1], @"text: (\d+)\ntext: BEST").Groups[1].Value);
            Assert.True(int.Parse(Regex.Match(shows[5], @"text: (\d+)\ntext: BEST").Groups[1].Value) > last, shows[5]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void TheDailyGiftPaysTheDayAndWaitsForTheNext()
        {
            string data = PlayerRun.NewDataFolder();
            string[] shows = Shows(PlayerRun.Run("wait 0.5; click DailyGiftButton; wait 1; show; click GiftCollectButton; wait 3; show", data));
            // A new folder starts at day 1: today pays 10, and day 2 would pay 20.
            Assert.Contains("text: 10\ntext: today\ntext: 20\ntext: Day 2", shows[1]);
            Assert.Matches(@"audio: \S+\ntext: 10\n", shows[2]);
            // The next gift waits just under 24 hours, since a few seconds have passed since
            // collecting.
            Assert.Matches(@"text: 23:59:5\d", shows[2]);
            Assert.Contains("KEY_LAST_GIFT_DAY\t1", Prefs(data));
        }

        [Fact]
        public void TheGiftCalendarMovesOnADayAfterTheLastGiftAndStartsAgainAfterDaySeven()
        {
            // Day 3 was collected 25 hours ago, so today is day 4, paying 40.
            string data = Data("KEY_LAST_GIFT_DAY=3", "KEY_LAST_GIFT_DATETIME=" + HoursAgo(25));
            string[] shows = Shows(PlayerRun.Run("wait 0.5; click DailyGiftButton; wait 1; show; click GiftCollectButton; wait 3; show", data));
            Assert.Contains("text: 30\ntext: Day 3\ntext: 40\ntext: today", shows[1]);
            Assert.Matches(@"audio: \S+\ntext: 40\n", shows[2]);
            Assert.Contains("KEY_LAST_GIFT_DAY\t4", Prefs(data));

            data = Data("KEY_LAST_GIFT_DAY=7", "KEY_LAST_GIFT_DATETIME=" + HoursAgo(25));
            // Day 7 collected 25 hours ago gives day 1 again, paying 10.
            Assert.Contains("text: 10\ntext: today", PlayerRun.Run("wait 0.5; click DailyGiftButton; wait 1; show", data).Replace("\r", ""));

            data = Data("KEY_LAST_GIFT_DAY=7", "KEY_LAST_GIFT_DATETIME=" + HoursAgo(23));
            // 23 hours after the last gift, one hour remains. The timer reads 01:00:00, or
            // 00:59:5x once a second has gone.
            Assert.Matches(@"text: 0(0:59:5\d|1:00:00)", PlayerRun.Run("wait 0.5; show", data));
        }

        [Fact]
        public void TheFortuneWheelPaysItsPrizeAndTheBackKeyWaitsWhileItTurns()
        {
            string data = PlayerRun.NewDataFolder();
            string[] shows = Shows(PlayerRun.Run("wait 0.5; click FortuneWheelButton; click SpinButton; wait 1; key Escape; show; wait 4; show; " +
                                                 "click FortuneWheelCollectButton; wait 3; show", data));
            // The wheel is still up a second into the spin: Escape did not close it, and the back
            // button is the only one listed.
            Assert.Contains("buttons: FortuneWheelBackButton\n", shows[1]);
            Assert.Contains("text: COME BACK TOMORROW", shows[3]);
            Match stars = Regex.Match(shows[2], @"text: You won (\d+) stars");
            // The prize may be stars or a character, so either case is checked against its saved
            // balance.
            if (stars.Success)
                Assert.Contains("soomla.balance.virtual_currency\t" + stars.Groups[1].Value, Prefs(data));
            else
            {
                Assert.Contains("text: You won character", shows[2]);
                Assert.Contains("soomla.balance.char1\t1", Prefs(data));
            }
        }

        [Fact]
        public void TheDailyChallengeIsWonOncePaidOnceAndThenDoneForTheDay()
        {
            string output = PlayerRun.Run("wait 0.5; click DailyChallengeButton; show; click PlayChallengeButton; wait 14; show; " +
                                          "click CurrencyCollectButton; wait 3; click PassTheLine; wait 1; show; click MenuHomeButton; wait 1; show; " +
                                          "click DailyChallengeButton; show");
            string[] shows = Shows(output);
            // The first challenge asks to complete level 1, and it plays LineVsBall's Medium level
            // 1.
            Assert.Contains("text: MAKE ME ZERO\ntext: COMPLETE LEVEL 1", shows[1]);
            Assert.Contains("\"Mode\":\"LineVsBall\",\"Level Type\":\"Medium\",\"Level Number\":1", output);
            Assert.Contains("text: You won 50 stars", shows[2]);
            Assert.Contains("LevelEasy1", shows[3]); // a mode chosen afterwards opens its home, not the challenge
            Assert.InRange(int.Parse(Regex.Match(shows[4], @"audio: \S+\ntext: (\d+)\n").Groups[1].Value), 50, 99); // 50 and the level's stars
            // The challenge reward is collected once; going home does not offer it again.
            Assert.DoesNotContain("CurrencyCollectButton", shows[4]);
            // Opened again the same day, the challenge shows success and no play button.
            Assert.Contains("text: success\ntext: COME BACK TOMORROW", shows[5]);
            Assert.DoesNotContain("PlayChallengeButton", shows[5]);
        }

        [Fact]
        public void TheNextChallengeOpensADayAfterTheLastOneWasPlayed()
        {
            // Level 1 was done 23 hours ago, so the challenge is still done for the day.
            string done = PlayerRun.Run("wait 0.5; click DailyChallengeButton; show",
                Data("SequentialChallenge=1", "KEY_LAST_LEVEL_COMPLETED=1", "KEY_LAST_DAILY_CHALLENGE_DATETIME=" + HoursAgo(23)));
            Assert.Contains("text: success", done);
            Assert.DoesNotContain("PlayChallengeButton", done);

            // The same state 25 hours on opens level 3 to play.
            string next = PlayerRun.Run("wait 0.5; click DailyChallengeButton; show",
                Data("SequentialChallenge=1", "KEY_LAST_LEVEL_COMPLETED=1", "KEY_LAST_DAILY_CHALLENGE_DATETIME=" + HoursAgo(25)));
            Assert.Contains("text: COMPLETE LEVEL 3", next);
            Assert.Contains("PlayChallengeButton", next);
        }

        [Fact]
        public void TheThirtiethGameOffersTheRateOnceAndTheMenuButtonRatesAtOnce()
        {
            string data = Data("key_total_game_played=29", "key_first_time_cp_asked=1");
            // With 29 games seeded, this round is the 30th and offers the rate. Five stars then
            // Yes opens the store page; the restarted 31st round must not offer it again.
            string output = PlayerRun.Run(EndlessRound + "show; click RateStar5; click RateYesButton; wait 1; " +
                                          "click RestartButton; wait 8; show; click GameOverHomeButton; wait 1; click RateButton", data);
            string[] shows = Shows(output);
            Assert.Contains("text: RATE US", shows[1]);
            Assert.DoesNotContain("interstitial shown", shows[0]); // no ad when the rate is offered
            Assert.Contains(StoreUrl, shows[1]);
            Assert.DoesNotContain("text: RATE US", shows[2]);
            // Only the output after the menu's RateButton click is searched, so the popup's
            // earlier store line does not count.
            Assert.Contains(StoreUrl, shows[2].Substring(shows[2].IndexOf("> click RateButton")));
        }
    }
}
