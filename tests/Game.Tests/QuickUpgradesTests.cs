using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;

namespace Game.Tests
{
    /// <summary>The quick upgrades screen, opened as the menu's button opens it (QuickUpgradesPanel.ShowPanel).</summary>
    [Collection("engine")]
    public class QuickUpgradesTests
    {
        /// <summary>
        /// Last, because several containers may be children; the last one added is the one read.
        /// </summary>
        static Transform Screen => Enumerable.Range(0, QuickUpgradesPanel.Instance.transform.childCount)
            .Select(i => QuickUpgradesPanel.Instance.transform.GetChild(i)).Last(t => t.name == "Panel container(Clone)");

        /// <summary>A card of era 1, the first era shown (five upgrades: the fifth is paid with crystals).</summary>
        static Transform FirstEraCard(int number) => Screen.Find("Mask/Content/Era container 5(Clone)/Upgrade " + number);

        /// <summary>
        /// global:: reaches the game's Player; inside Game.Tests the plain name means the test
        /// helper.
        /// </summary>
        static global::Player Game => global::Player.Instance;

        [Fact]
        public void BuyingAQuickUpgradeWithMoneyTakesItsPriceAndRaisesItsLevel()
        {
            Player.NewGame();
            ulong money = Game.money;
            QuickUpgradesPanel.Instance.ShowPanel(true);

            Tap(FirstEraCard(1).Find("Buy"));

            QuickUpgradeData income = QuickUpgrades.Instance.GetUpgradeData(0);
            // Level 1 costs 500 and the next costs 600, so money falls by exactly 500.
            Assert.Equal(money - 500, Game.money);
            Assert.Equal(1, income.level);
            // One level makes the income multiplier 1.01. It is compared to three decimals because
            // it is a float.
            Assert.Equal(1.01f, QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier), 3);
            Assert.Contains("600", FirstEraCard(1).Find("Buy/Text").GetComponent<TextMeshProUGUI>().text); // the next level's price
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AQuickUpgradeBoughtWithCrystalsTakesThemAndFillsThePiggyBank()
        {
            Player.NewGame();
            long crystals = Game.crystals;
            QuickUpgradesPanel.Instance.ShowPanel(true);

            Tap(FirstEraCard(5).Find("Buy"));
            Engine.RunFor(2f); // the crystal flies to the safe

            Assert.Equal(crystals - 1, Game.crystals);
            Assert.Equal(0, QuickUpgrades.Instance.GetSumOfUpgrades()); // crystal levels do not count for the era
            Assert.Equal(1, QuickUpgrades.Instance.GetCrystalsReward());
            Assert.StartsWith("1 ", Screen.Find("Piggybank/Text").GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AnUpgradeAtItsMaxLevelShowsMaxAndIsNoLongerSold()
        {
            Player.NewGame();
            global::Player.AddMoney(100000); // ten levels of the tapping power cost about 62,000
            QuickUpgradesPanel.Instance.ShowPanel(true);
            Transform buy = FirstEraCard(2).Find("Buy");

            // Ten taps reach level 10, the maximum, so the eleventh tap below must take nothing.
            for (int i = 0; i < 10; i++) Tap(buy);
            ulong money = Game.money;
            Tap(buy);

            Assert.Equal(10, QuickUpgrades.Instance.GetUpgradeData(1).level);
            Assert.Equal(money, Game.money);
            Assert.False(buy.GetComponent<Button>().interactable);
            Assert.Equal("MAX", buy.Find("Text").GetComponent<TextMeshProUGUI>().text);
        }
    }
}
