/*
 * Checks the cross promotion, the more-games panel, news, sharing and analytics events through the
 * player. The promotion tests add the --server option to every run, pointing at a
 * CrossPromotionServer folder beside the tests; the others run without it. Assertions read ordered
 * button lists, texts and scene names. They also read the lines the player prints when it opens a
 * store page, asks for a permission, starts a share intent or logs an event.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Cross promotion, news, share and analytics, through the player (with the cross-promotion server's stand-in
    // where the promotion is tested).
    public class PromotionTests
    {
        /// <summary>
        /// These are passed as PlayerRun's trailing options, so they follow the data folder on the
        /// command line.
        /// </summary>
        static readonly string[] Server = { "--server", Path.Combine(AppContext.BaseDirectory, "CrossPromotionServer") };
        /// <summary>
        /// The line printed when the promoted game's store page is opened.
        /// </summary>
        const string StorePage = "[OpenURL] https://play.google.com/store/apps/details?id=com.ralvetro.hoppopdrop";

        [Fact]
        public void AtStartTheHouseInterstitialOpensTheGamesStorePageAndClosesByButtonOrBackKey()
        {
            // Both clicks come before the second show, so the store line falls in shows[1].
            string[] shows = PlayerRun.Run("wait 0.5; show; click DownloadImage; click Close; wait 0.5; show", null, Server).Split("> show");
            // The interstitial's buttons come before the menu's first button.
            Assert.Contains("buttons: DownloadImage, Close, PassTheLine", shows[1]);
            Assert.Contains(StorePage, shows[1]);
            Assert.Contains("buttons: PassTheLine", shows[2]);

            // Here Escape closes the interstitial; the menu stays and the player keeps running.
            string output = PlayerRun.Run("wait 0.5; key Escape; wait 0.5; show", null, Server);
            Assert.Contains("buttons: PassTheLine", output);

            // closed while the game is paused (time scale zero)
            output = PlayerRun.Run("wait 0.5; click PassTheLine; wait 1; click PlayButton; wait 0.3; click PauseButton; wait 0.5; click Close; wait 0.5; show", null, Server);
            // The pause popup and all its buttons are still listed after the interstitial is
            // closed.
            Assert.Contains("buttons: PauseResumeButton, PauseHomeButton, PauseSoundButton, PauseMusicButton, PauseVibrationButton, PopupCloseButton, PauseButton", output);
        }

        [Fact]
        public void ALevelsGameOverShowsTheIconAndThe15thGameOffersThePopupOnce()
        {
            string data = PlayerRun.NewDataFolder();
            // Each line is a type letter, a key and a value, separated by tabs. With 14 games
            // already played, this run's first game over is the 15th.
            File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "i\tkey_total_game_played\t14\n");
            // The Escape at the start closes the interstitial that --server brings up, before the
            // mode is chosen.
            string output = PlayerRun.Run("wait 0.5; key Escape; click DipDop; wait 1; click LevelEasy1; wait 1; tap; wait 5; show; " +
                                          "click CrossPromotionDownloadButton; wait 1; click CrossPromotionIconButton; " +
                                          "click ReplayButton; wait 1; tap; wait 5; show", data, Server);
            string[] shows = output.Split("> show");
            Assert.Contains("text: HOP POP & DROP", shows[1]);
            Assert.Contains("buttons: CrossPromotionDownloadButton, CrossPromotionLaterButton, CrossPromotionIconButton, GameOverHomeButton", shows[1]);
            Assert.Equal(2, Regex.Matches(shows[1], Regex.Escape(StorePage)).Count); // the popup's download, then the icon
            // The replayed level's game over, the 16th, shows only the icon.
            Assert.DoesNotContain("HOP POP & DROP", shows[2]);
            Assert.Contains("buttons: CrossPromotionIconButton, GameOverHomeButton", shows[2]);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void TheMoreGamesPanelOpensAGameAndClosesByButtonOrBackKey()
        {
            // Runs without --server; the panel's first game still opens the same store page.
            string[] shows = PlayerRun.Run("wait 0.1; click MoreGamesButton; wait 0.5; show; click MoreGame1; click MoreGamesCloseButton; wait 0.5; show; " +
                                           "click MoreGamesButton; wait 0.5; key Escape; wait 0.5; show").Split("> show");
            Assert.Contains("buttons: MoreGame1, MoreGamesCloseButton, PassTheLine", shows[1]);
            Assert.Contains(StorePage, shows[1]);
            Assert.Contains("buttons: PassTheLine", shows[2]);
            Assert.Contains("buttons: PassTheLine", shows[3]);
        }

        [Fact]
        public void NewsPlayButtonsTakeThePlayerToTheNewModeOrTheNewLevelsMode()
        {
            // NewsModeButton leads to DunkBall, and NewsLevelButton leads to Degree360, the scene
            // behind BUMPY WHEEL.
            string[] shows = PlayerRun.Run("wait 0.1; click NewsButton; wait 0.5; show; click NewsModeButton; wait 1.5; show; " +
                                           "click MenuHomeButton; wait 1.5; click NewsButton; wait 0.5; click NewsLevelButton; wait 1.5; show").Split("> show");
            Assert.Contains("text: New features added", shows[1]);
            // The literal \n between texts makes each label sit directly under its mode's name.
            Assert.Matches("(?s)text: DUNK BALL\ntext: New Mode\ntext: BUMPY WHEEL\ntext: New Level", shows[1]);
            Assert.Contains("scene: DunkBall", shows[2]);
            // Leaving through a news button closes the news panel.
            Assert.DoesNotContain("NewsOkButton", shows[2]);
            Assert.Contains("scene: Degree360", shows[3]);
            Assert.DoesNotContain("NewsOkButton", shows[3]);
        }

        [Fact]
        public void ShareAsksForTheStoragePermissionOnceThenShares()
        {
            string output = PlayerRun.Run("wait 0.1; click ShareButton; wait 0.1; click ShareButton; wait 0.1");
            // Single requires exactly one permission dialog across the two clicks.
            Assert.Single(Regex.Matches(output, "alert dialog \"Access Permission\""));
            Assert.Contains("permission android.permission.WRITE_EXTERNAL_STORAGE granted", output);
            // Both clicks share, the first one after the permission is granted.
            Assert.Equal(2, Regex.Matches(output, "putExtra\\(android.intent.extra.TEXT, #quak is so much FUN").Count);
            Assert.Equal(2, Regex.Matches(output, "Activity.startActivity").Count);
        }

        [Fact]
        public void ARoundALevelAndAModeSwitchPrintTheirEvents()
        {
            string output = PlayerRun.Run("wait 0.1; click DipDop; wait 1; click PlayButton; wait 0.2; tap; wait 12; click GameOverBackButton; wait 1; " +
                                          "click LevelEasy1; wait 1; tap; wait 5");
            Assert.Contains("[Kochava] Mode Switched {\"Mode\":", output);
            Assert.Contains("[Kochava] dipdop_played", output);
            // An endless round is logged with level type None and level number 0. char0 is the
            // character on a new data folder.
            Assert.Contains("[Kochava] Played Infinite Game Play {\"Mode\":\"DipDop\",\"Level Type\":\"None\",\"Level Number\":0,\"Character\":\"char0\"}", output);
            Assert.Contains("[Kochava] Played Level Game Play {\"Mode\":\"DipDop\",\"Level Type\":\"Easy\",\"Level Number\":1,\"Character\":\"char0\"}", output);
            // The whole level run falls within the wait 1; tap; wait 5 after LevelEasy1 is chosen,
            // well under ten seconds.
            Assert.Contains("[Kochava] Played Level Less Than 10 Seconds {\"Mode\":\"DipDop\",\"Level Type\":\"Easy\",\"Level Number\":1}", output);
            Assert.DoesNotContain("[Exception]", output);
        }
    }
}
