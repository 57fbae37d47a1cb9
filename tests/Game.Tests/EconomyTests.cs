/*
 * Drives the game's paid and rewarded economy through the taps a player makes, then reads the
 * player's crystals, money and panels to check the result. Each test starts from Player.NewGame.
 * Pay or AnAdIsWatched switches the store or the ads from refusing to granting. Helpers such as
 * OpenBuyingCrystals, Piggy and OpenGreatOffer walk the screens up to the panel under test and
 * return its Transform for path lookups. Tests that move the game's clock through
 * global::Player.serverTimeOffsetInSeconds set it back to 0 in a finally block, because the offset
 * is static and would otherwise carry into the next test.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.RewardsTests;
using static Game.Tests.Player;

namespace Game.Tests
{
    /// <summary>The shops and offers (store purchases answer unpaid and ads unwatched unless a
    /// test says otherwise), the free crystals, the merchant, prestige and bankruptcy.</summary>
    [Collection("engine")]
    public class EconomyTests
    {
        /// <summary>
        /// Shortcut to the game's own Player singleton. Inside this namespace the bare name Player
        /// means the test helper Game.Tests.Player, so the global:: prefix is what reaches the game
        /// type.
        /// </summary>
        static global::Player Game => global::Player.Instance;

        /// <summary>
        /// Replaces the store's approval rule with one that approves just the given product id, so
        /// a tap on any other offer is still answered as unpaid. For example, Pay("850crystals")
        /// approves that product and nothing else.
        /// </summary>
        static void Pay(string productId) => CodelessIAPStoreListener.approvePurchase = id => id == productId;

        /// <summary>
        /// Sets both the ad's availability and a finished result, so the next ad shown counts as
        /// watched to the end.
        /// </summary>
        static void AnAdIsWatched()
        {
            Advertisement.ready = true;
            Advertisement.result = ShowResult.Finished;
        }

        static Transform OpenBuyingCrystals()
        {
            BuyingCrystalsPanel.Instance.Show();
            Engine.Frame(); // the store buttons join their Button on their first frame
            return Shown(BuyingCrystalsPanel.Instance);
        }

        [Fact]
        public void BuyingCrystalsNotPaidIsRefusedAndAddsNoCrystals()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenBuyingCrystals();

            Tap(panel.Find("Offers container/250 crystals/Buy"));
            // Half a second lets the refused purchase replace the offers list with the error
            // message before the checks.
            Engine.RunFor(0.5f);

            Assert.Equal(crystals, Game.crystals);
            Assert.True(panel.Find("Error message").gameObject.activeSelf);
            Assert.False(panel.Find("Offers container").gameObject.activeSelf);
        }

        [Fact]
        public void CrystalsPaidForAreAdded()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenBuyingCrystals();
            // Approval is set after the panel opens and before the tap, so it applies only to the
            // tap below.
            Pay("850crystals");

            Tap(panel.Find("Offers container/850 crystals/Buy"));

            // Read with no wait, so the approved purchase must add its 850 crystals during the tap
            // itself.
            Assert.Equal(crystals + 850, Game.crystals);
        }

        [Fact]
        public void FreeCrystalsForAnAdGiveNothingWhenNoAdIsWatched()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenBuyingCrystals();

            // With the ad left unwatched, the tap must leave the crystals as they were.
            Tap(panel.Find("Ad offer/Buy"));

            Assert.Equal(crystals, Game.crystals);
        }

        [Fact]
        public void FreeCrystalsForAWatchedAdAreGivenThreeTimesThenAfterTwoHours()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenBuyingCrystals();
            AnAdIsWatched();

            // Four taps against a limit of three: 3 × freeCrystalsReward is added and the fourth
            // tap adds nothing. Once CanReceiveFreeCrystals turns false, the offer's button is
            // hidden.
            for (int i = 0; i < 4; i++) Tap(panel.Find("Ad offer/Buy"));

            Assert.Equal(crystals + 3 * BuyingCrystalsPanel.freeCrystalsReward, Game.crystals);
            Assert.False(BuyingCrystalsPanel.Instance.CanReceiveFreeCrystals());
            Assert.False(panel.Find("Ad offer/Buy").gameObject.activeSelf);
        }

        [Fact]
        public void TheOfflineIncomeIsNotDoubledWithoutAWatchedAd()
        {
            Player.NewGame();
            // An hour away makes the offline income panel appear on the restart, and three seconds
            // let it finish showing.
            StartAgainAfter(TimeSpan.FromHours(1));
            Engine.RunFor(3f);
            Transform panel = Shown(OfflineIncomePanel.Instance);
            string offered = panel.Find("Money").GetComponent<TextMeshProUGUI>().text;
            ulong money = Game.money;

            // With no ad ready, the doubling button must pay nothing. After a second the plain
            // Take is tapped, and the money gained, formatted as the panel formats it and followed
            // by the money sprite, must equal the offered text exactly.
            Tap(panel.Find("Take x2"));
            Engine.RunFor(1f);
            Tap(panel.Find("Take"));

            Assert.Equal(offered, DisplayedAmount.GetDisplayedAmount((long)(Game.money - money)) + " " + Sprites.moneySprite);
        }

        [Fact]
        public void TheEarningsBonusForAnAdIsGivenOnlyWhenTheAdIsWatched()
        {
            Player.NewGame();
            Menu.Instance.BonusesButton();
            Transform buy = Shown(BonusesPanel.Instance).Find("Mask/Content").GetChild(0).Find("Buy");

            // With no ad ready, this first tap leaves the earnings bonus off.
            Tap(buy);
            Assert.False(Bonuses.Instance.BonusToEarningsIsOn());

            AnAdIsWatched();
            Engine.Frame(); // the ad's availability turns its button on
            Tap(buy);
            Assert.True(Bonuses.Instance.BonusToEarningsIsOn());
            // The bonus runs for about two hours from the tap. The lower bound of 1.99 leaves room
            // for the time the test itself takes.
            Assert.InRange((Bonuses.Instance.timeWhenBonusToEarningsWillFinish - DateTime.UtcNow).TotalHours, 1.99, 2);
            // With the bonus on, a price of 100 is reported as 200.
            Assert.Equal(200, Bonuses.Instance.GetBonusToEarningsPrice(100));
        }

        [Fact]
        public void TheFreeCrystalsBoxOpensAfterFiveMinutesAndGivesFiveCrystals()
        {
            Player.NewGame();
            // The box's button under the Canvas root. The first tap comes before five minutes have
            // passed and must give nothing.
            Transform box = At("Canvas/Free crystals box/Button");
            long crystals = Game.crystals;

            Tap(box);
            Assert.Equal(crystals, Game.crystals);

            try
            {
                // 301 seconds puts the game's clock just past five minutes, and one and a half
                // seconds let the box open before the second tap.
                global::Player.serverTimeOffsetInSeconds = 301;
                Engine.RunFor(1.5f);
                Tap(box);
            }
            finally { global::Player.serverTimeOffsetInSeconds = 0; }

            Assert.Equal(crystals + 5, Game.crystals);
            // After giving its five crystals, the box turns its button off.
            Assert.False(box.GetComponent<Button>().interactable);
        }

        /// <summary>
        /// Opens the redeem panel and returns its part named "Redeem code" for path lookups.
        /// </summary>
        static Transform OpenRedeemCode()
        {
            RedeemCode.Instance.ShowPanel();
            return Shown(RedeemCode.Instance, "Redeem code");
        }

        /// <summary>
        /// Setting text does not end the edit, so onEndEdit is raised by hand, as when the player
        /// leaves the field.
        /// </summary>
        static void Type(Transform field, string text)
        {
            var input = field.GetComponent<TMP_InputField>();
            input.text = text;
            input.onEndEdit.Invoke(text);
        }

        [Fact]
        public void TheRightCodeGivesAThousandCrystalsOnce()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenRedeemCode();

            // The accepted code. Confirm adds the reward and then hides itself, and the collected
            // flag is stored in the player's data, so the reward comes once.
            Type(panel.Find("InputField"), "PGA2018");
            Tap(panel.Find("Confirm"));

            Assert.Equal(crystals + 1000, Game.crystals);
            Assert.False(panel.Find("Confirm").gameObject.activeSelf);
            Assert.True(Game.redeemCodeData.rewardWasCollected);
        }

        [Fact]
        public void AWrongCodeGivesNoCrystalsAndSaysSo()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            Transform panel = OpenRedeemCode();

            // A code the panel does not accept: no crystals are added, and "Enter code" shows a
            // non-empty message.
            Type(panel.Find("InputField"), "ABC");
            Tap(panel.Find("Confirm"));

            Assert.Equal(crystals, Game.crystals);
            Assert.NotEmpty(panel.Find("Enter code").GetComponent<TextMeshProUGUI>().text);
        }

        /// <summary>
        /// Opens the quick upgrades, buys the crystal-paid upgrade so the piggy bank holds a
        /// crystal, opens the bank and returns its panel.
        /// </summary>
        static Transform Piggy()
        {
            QuickUpgradesPanel.Instance.ShowPanel(true);
            Transform screen = Shown(QuickUpgradesPanel.Instance);
            Tap(screen.Find("Mask/Content/Era container 5(Clone)/Upgrade 5/Buy")); // a crystal-paid upgrade fills the piggy bank
            // Two seconds let the bank take in the crystal, and the frame after tapping it lets
            // its panel show.
            Engine.RunFor(2f);
            Tap(screen.Find("Piggybank"));
            Engine.Frame();
            return Shown(PiggyBankPanel.Instance);
        }

        [Fact]
        public void ThePiggyBankNotPaidKeepsItsCrystals()
        {
            Player.NewGame();
            Transform panel = Piggy();
            long crystals = Game.crystals;

            Tap(panel.Find("Buy"));

            Assert.Equal(crystals, Game.crystals);
            // The refused purchase leaves the one crystal the upgrade put in the bank.
            Assert.Equal(1, QuickUpgrades.Instance.GetCrystalsReward());
        }

        [Fact]
        public void ThePiggyBankPaidForGivesItsCrystalsAndEmpties()
        {
            Player.NewGame();
            Transform panel = Piggy();
            long crystals = Game.crystals;
            Pay("piggybank");

            Tap(panel.Find("Buy"));

            // Paid: the bank's single crystal moves to the player, the bank reads 0 and its panel
            // closes.
            Assert.Equal(crystals + 1, Game.crystals);
            Assert.Equal(0, QuickUpgrades.Instance.GetCrystalsReward());
            Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.PiggyBank));
        }

        /// <summary>
        /// Moves the clock 360 seconds ahead, past the five-minute mark the offer waits for, checks
        /// that its button appeared, then opens the panel. The offset is left set, so each caller
        /// resets it in its own finally block.
        /// </summary>
        static Transform OpenGreatOffer()
        {
            global::Player.serverTimeOffsetInSeconds = 6 * 60; // five minutes of play
            Engine.RunFor(1.5f);
            Assert.True(At("Canvas/Great offer button").gameObject.activeSelf);
            UnityEngine.Object.FindObjectOfType<GreatOfferPanel>().ShowPanel();
            Engine.Frame();
            return Shown(UnityEngine.Object.FindObjectOfType<GreatOfferPanel>());
        }

        [Fact]
        public void TheGreatOfferShowsAfterFiveMinutesOfPlayAndNotPaidGivesNothing()
        {
            Player.NewGame();
            try
            {
                Transform panel = OpenGreatOffer();
                long crystals = Game.crystals;

                Tap(panel.Find("Buy"));

                Assert.Equal(crystals, Game.crystals);
                Assert.False(RawMaterials.Instance.AllBoxesWereBought());
                // The old price is compared after turning a comma into a point, so a culture that
                // writes decimals with a comma gives the same text.
                Assert.Equal("69.98", panel.Find("Old price").GetComponent<TextMeshProUGUI>().text.Replace(",", "."));
            }
            finally { global::Player.serverTimeOffsetInSeconds = 0; }
        }

        [Fact]
        public void TheGreatOfferPaidForGivesCrystalsEveryBoxAndTheEarningsBonus()
        {
            Player.NewGame();
            try
            {
                Transform panel = OpenGreatOffer();
                long crystals = Game.crystals;
                Pay("greatoffer");

                Tap(panel.Find("Buy"));
                // A second lets the panel close after granting the bundle.
                Engine.RunFor(1f);

                // One purchase grants 12000 crystals, every raw-material box and the earnings
                // bonus.
                Assert.Equal(crystals + 12000, Game.crystals);
                Assert.True(RawMaterials.Instance.AllBoxesWereBought());
                Assert.True(Bonuses.Instance.BonusToEarningsIsOn());
                Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.GreatOffer));
            }
            finally { global::Player.serverTimeOffsetInSeconds = 0; }
        }

        [Fact]
        public void SellingTheFactoryToTheSheikhGivesPrestigeMoneyAndCrystalsAndStartsAgain()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            // 10,000,000 in money is enough for the sheikh to appear. The next test stays one
            // short of it.
            Testing.Instance.AddMoney(10000000);
            Assert.True(Sheikh.Instance.IsVisible());
            Prestige prestige = UnityEngine.Object.FindObjectOfType<Prestige>();

            prestige.ShowOfferPanel(true);
            Tap(Shown(prestige, "Offer").Find("Sell"));
            // Ten seconds cover the sale and the game starting again.
            Engine.RunFor(10f);

            // After the first sale: prestige 1, money starting at 110000, 50 crystals added and
            // car prices raised by 50 percent. The Prestige component found is a new instance
            // because the game was started again.
            Assert.Equal(1, Game.GetPrestige());
            Assert.Equal(110000UL, Game.money);
            Assert.Equal(crystals + 50, Game.crystals);
            Assert.Equal(50f, Game.percentOfIncreasePriceOfCars);
            Assert.NotSame(prestige, UnityEngine.Object.FindObjectOfType<Prestige>());
        }

        [Fact]
        public void TheSheikhMakesNoOfferBeforeTheFactoryEarnedEnough()
        {
            Player.NewGame();
            // Tops the money earned this prestige up to 9,999,999, one below what the selling test
            // adds, whatever a new game has already earned. For example, with 10,000 earned it
            // adds 9,989,999.
            Testing.Instance.AddMoney(9999999 - (int)Game.earnedMoneyCurrentPrestige);
            Prestige prestige = UnityEngine.Object.FindObjectOfType<Prestige>();

            // Asked to show the offer anyway, the game shows neither the sheikh nor the offer
            // panel.
            prestige.ShowOfferPanel(true);

            Assert.False(Sheikh.Instance.IsVisible());
            Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.PrestigeOffer));
        }

        [Fact]
        public void WithNoMoneyAndNothingToSellTheBankruptcyPanelStartsANewGame()
        {
            Player.NewGame();
            // Subtracts all the money, leaving 0. With nothing to sell, the bankruptcy panel opens
            // at once.
            Testing.Instance.SubtractMoney((int)Game.money);
            Assert.True(PanelManager.Instance.IsPanelVisible(global::Panel.Bankruptcy));

            Tap(Shown(BankruptcyPanel.Instance).Find("New game"));
            Engine.RunFor(2f);

            // A new game starts with 10000 money and nothing earned toward prestige.
            Assert.Equal(10000UL, Game.money);
            Assert.Equal(0UL, Game.earnedMoneyCurrentPrestige);
            Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.Bankruptcy));
        }

        [Fact]
        public void TheMerchantComesToAFullParkingAndBuysSomeCarsForMoney()
        {
            Player.NewGame();
            // Six cars fill the parking and a new day lets the merchant come. The wait for its
            // animation is capped at 70.
            Testing.Instance.AddCars(6);
            Testing.Instance.AddDay();
            Player.RunUntil(() => Merchant.Instance.AnimationIsVisible(), 70f);
            int cars = Parking.Instance.data.parkingCars.Count;
            ulong money = Game.money;

            // The merchant's tap area is its first child's first child, and Yes in its panel
            // accepts the sale.
            Tap(Merchant.Instance.transform.GetChild(0).GetChild(0));
            Tap(Shown(MerchantPanel.Instance, "Panel").Find("Yes"));
            Engine.RunFor(1f);

            // The sale raises the money, lowers the number of parked cars and sends the merchant
            // away.
            Assert.True(Game.money > money);
            Assert.True(Parking.Instance.data.parkingCars.Count < cars);
            Assert.False(Merchant.Instance.AnimationIsVisible());
        }
    }
}
