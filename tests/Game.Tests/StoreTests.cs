/*
 * Checks the store screen through the player, reading its labels in order, then calls IAPStore
 * directly in the test process over a SoomlaStore started with IAPStoreCredits. The direct tests
 * share the store's static state and UnityEngine's PlayerPrefs, so StartStore clears the prefs at
 * the start of each one. The collection attribute keeps xUnit from running them in parallel with
 * other classes in that collection.
 */
using System.IO;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The store's jobs through the player, then the rules of the game's catalogue (IAPStoreCredits) they rest on.
    // In the store each item shows its price, "✓" when selected, or nothing (owned; a special's goal is in its popup).
    [Collection("The game's statics")]
    public class StoreTests
    {
        // A data folder whose PlayerPrefs already hold these lines (the Soomla stand-in keeps balances there).
        static string Data(params string[] prefs)
        {
            string data = PlayerRun.NewDataFolder();
            // Lines are written as given, already in the type, key, value form separated by tabs.
            File.AppendAllLines(Path.Combine(data, "PlayerPrefs.txt"), prefs);
            return data;
        }

        /// <summary>
        /// Enough for one 100-star character but not two.
        /// </summary>
        const string Stars150 = "i\tsoomla.balance.virtual_currency\t150";

        [Fact]
        public void FirstStartGivesAndSelectsTheFirstCharacter()
        {
            string output = PlayerRun.Run("wait 0.1; click StoreButton; show");
            // On a new folder the screen shows: balance 0, char0 owned and selected, then prices
            // in runs of 5×50, 6×100, 6×200, 6×500 and 6×1000, then RESTORE.
            Assert.Matches(@"text: STORE\s+text: 0\s+text: ✓\s+(text: 50\s+){5}(text: 100\s+){6}(text: 200\s+){6}(text: 500\s+){6}(text: 1000\s+){6}text: RESTORE", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void StarsBuyACharacterThatTheModesThenUse()
        {
            // char6 is the first 100-star item: 150 − 100 leaves 50, too little for char7 at 100.
            string[] shows = PlayerRun.Run("wait 0.1; click StoreButton; click char6; show; click char7; show; " +
                "click StoreBackButton; click DunkBall; wait 1; click PlayButton; wait 1", Data(Stars150)).Split("> show");
            string bought = @"text: 50\s+(text: 50\s+){5}text: ✓\s+(text: 100\s+){5}text: 200"; // balance 50, char6 selected
            Assert.Matches(bought, shows[1]);
            Assert.Contains("[Android] vibrate", shows[1]); // char7 costs 100: the balance's not-enough feedback
            // The failed char7 click leaves the screen as it was after char6.
            Assert.Matches(bought, shows[2]);
            Assert.Matches("Played Infinite Game Play {.*\"Character\":\"char6\"}", shows[2]); // the selected character reaches the mode
            Assert.DoesNotContain("[Exception]", shows[2]);
        }

        [Fact]
        public void SelectingAnOwnedCharacterHoldsAfterARestart()
        {
            string data = Data(Stars150);
            PlayerRun.Run("wait 0.1; click StoreButton; click char6; click char0", data);
            string output = PlayerRun.Run("wait 0.1; click StoreButton; show", data);
            // The tick is back on char0, and char6, now owned, prints no label, so only five 100
            // prices remain.
            Assert.Matches(@"text: 50\s+text: ✓\s+(text: 50\s+){5}(text: 100\s+){5}text: 200", output);
        }

        [Fact]
        public void ASpecialCharacterShowsItsGoalUntilMetThenUnlocks()
        {
            string data = PlayerRun.NewDataFolder();
            string output = PlayerRun.Run("wait 0.1; click StoreButton; click char100; wait 1; show", data);
            // On a new folder the goal reads 0 of 10 games.
            Assert.Matches(@"text: PLAY 10 GAMES\s+text: 0/10", output);

            // Seeding ten games played meets the goal without playing them.
            File.AppendAllLines(Path.Combine(data, "PlayerPrefs.txt"), new[] { "i\tkey_total_game_played\t10" });
            string[] shows = PlayerRun.Run("wait 0.1; show; click StoreButton; click char100; wait 1.5; show", data).Split("> show");
            Assert.Contains("text: STORE\ntext: !", shows[1].Replace("\r", "")); // the home's sign: a goal is met
            // char100 is the last item: after the six 1000 prices it shows the tick, unlocked and
            // selected.
            Assert.Matches(@"(text: 1000\s+){6}text: ✓\s+text: RESTORE", shows[2]);

            output = PlayerRun.Run("wait 0.1; click StoreButton; show", data); // char100 stays selected
            Assert.Matches(@"(text: 1000\s+){6}text: ✓\s+text: RESTORE", output);
            Assert.DoesNotContain("[Exception]", output);
        }

        [Fact]
        public void TheStarsOfARoundAreBankedAndShownOnTheMenu()
        {
            string[] shows = PlayerRun.Run("click PassTheLine; wait 1; click PlayButton; wait 9; show; click GameOverHomeButton; wait 1.5; show",
                Data("i\tsoomla.balance.virtual_currency\t40")).Split("> show");
            // the game-over screen: score, best, maybe the new-best label, then the stars of the round
            int stars = int.Parse(Regex.Match(shows[1], @"text: BEST \d+\s+(text: BEST SCORE\s+)?text: (\d+)").Groups[2].Value);
            // The menu's balance is the seeded 40 plus the round's stars; with 3 stars it must
            // read 43.
            Assert.Matches(@"scene: Menu\s+(audio: \S+\s+)?text: " + (40 + stars) + @"\s+text: PASS THE LINE", shows[2]);
        }

        [Fact]
        public void RestoreShowsItsOutcomeAndRestoresNothing()
        {
            // Restore answers with the error popup and its OK button.
            string output = PlayerRun.Run("wait 0.1; click StoreButton; click RestorePurchaseButton; wait 1; show");
            Assert.Contains("text: OOPS!\ntext: There was a problem during restore purchase!", output.Replace("\r", ""));
            Assert.Contains("buttons: ErrorOkButton", output);
        }

        // The rules, through the game's IAPStore over the store started with the game's catalogue.
        static void StartStore()
        {
            // Initialize runs once per process and later calls reuse the store. DeleteAll empties
            // the saved balances so each test starts at zero.
            if (!SoomlaStore.Initialized) SoomlaStore.Initialize(new IAPStoreCredits());
            PlayerPrefs.DeleteAll();
        }

        [Fact]
        public void StarsBuyAGoodOnlyWhenEnough()
        {
            StartStore();
            IAPStore.Give(IAPStoreIDS.VIRTUAL_CURRENCY, 150);
            IAPStore.Buy(IAPStoreIDS.CHARACTER_6);
            Assert.True(IAPStore.IsPurchased(IAPStoreIDS.CHARACTER_6));
            Assert.Equal(150 - IAPStorePrices.CHARACTER_6, IAPStore.GetBalance(IAPStoreIDS.VIRTUAL_CURRENCY));

            // With too few stars Buy throws, and neither the item nor the balance changes.
            Assert.Throws<InsufficientFundsException>(() => IAPStore.Buy(IAPStoreIDS.CHARACTER_7));
            Assert.False(IAPStore.IsPurchased(IAPStoreIDS.CHARACTER_7));
            Assert.Equal(150 - IAPStorePrices.CHARACTER_6, IAPStore.GetBalance(IAPStoreIDS.VIRTUAL_CURRENCY));
        }

        [Fact]
        public void RealMoneyPurchasesAnswerUnpaid()
        {
            StartStore();
            // A balance this large rules out funds as the reason nothing is bought.
            IAPStore.Give(IAPStoreIDS.VIRTUAL_CURRENCY, 99999);
            int cancelled = 0;
            System.Action<PurchasableVirtualItem> onCancelled = item => cancelled++;
            // The handler counts cancellations. It is removed before the asserts, so the static
            // event does not keep it for later tests.
            StoreEvents.OnMarketPurchaseCancelled += onCancelled;
            IAPStore.Buy(IAPStoreIDS.REMOVE_AD);
            IAPStore.Buy(IAPStoreIDS.VIRTUAL_CURRENCY_PACK_1);
            StoreEvents.OnMarketPurchaseCancelled -= onCancelled;

            // Both real-money items are cancelled: ad removal is not owned, and the pack adds no
            // stars.
            Assert.Equal(2, cancelled);
            Assert.False(IAPStore.IsPurchased(IAPStoreIDS.REMOVE_AD));
            Assert.Equal(99999, IAPStore.GetBalance(IAPStoreIDS.VIRTUAL_CURRENCY));
        }
    }
}
