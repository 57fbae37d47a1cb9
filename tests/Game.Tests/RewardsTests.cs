/*
 * Drives power-ups, achievements, bonuses, daily login, tasks and offline income through the same
 * panels and buttons the player uses, then checks money, crystals and achievement counts on
 * Player.Instance. Each test starts with Player.NewGame, finds the object to tap with a helper
 * (At, WaitFor, Goal, BonusBuyButton, AcceptTheFirstTask), taps it with Player.Tap, and runs
 * frames with Engine.RunFor or RunUntil before asserting. Amounts are read just before the action,
 * so only that action's effect is compared. The game clock offset is a static field, so every test
 * that moves it sets it back to 0 in a finally block and a failing assertion can't leave the next
 * test on a shifted clock.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;

namespace Game.Tests
{
    /// <summary>Power-ups, bonuses, achievements, offline income: reached from a new game as the
    /// player's taps reach them.</summary>
    [Collection("engine")]
    public class RewardsTests
    {
        /// <summary>The object at a path of the active scene, as the host's commands name it.</summary>
        internal static Transform At(string path)
        {
            // The limit of 2 keeps everything after the first slash as one relative path for
            // Transform.Find: "Canvas/Menu/Button" gives the root "Canvas" and the child path
            // "Menu/Button". The path must contain a slash, or parts[1] is out of range.
            string[] parts = path.Split(new[] { '/' }, 2);
            // Last takes the newest root of that name when several share it; Find gives null when
            // the child path is absent.
            return SceneManager.GetActiveScene().GetRootGameObjects().Last(g => g.name == parts[0]).transform.Find(parts[1]);
        }

        /// <summary>Waits until a pick-up of kind T shows and gives its tap area (its animation).</summary>
        static PowerupClickable WaitFor<T>() where T : DefaultPowerup
        {
            // A pick-up is known by its parent carrying a T, so the tap area is a child of the
            // power-up object; the search is run anew on each frame.
            PowerupClickable Shows() => UnityEngine.Object.FindObjectsOfType<PowerupClickable>().FirstOrDefault(c => c.transform.parent.GetComponent<T>() != null);
            // Waits up to 400 seconds of game time, far beyond RunUntil's default of 60; if none
            // shows, RunUntil's assertion fails the test.
            Player.RunUntil(() => Shows() != null, 400f);
            // Searched once more because RunUntil returns nothing; by now the search finds a
            // clickable.
            return Shows();
        }

        [Fact]
        public void TheGnomeShowsAndATapOnItGivesItsCrystalsOnce()
        {
            Player.NewGame();
            PowerupClickable clickable = WaitFor<GnomePowerup>();
            Transform gnome = clickable.transform.parent;
            // Read after the gnome showed, so only the tap's reward is compared.
            long crystals = global::Player.Instance.crystals;

            // The second click on the same area must add nothing: the check below expects the
            // crystals to rise by 5 only once.
            clickable.Click();
            clickable.Click();
            Engine.RunFor(3f);

            Assert.Equal(crystals + 5, global::Player.Instance.crystals);
            // Once its reward is given, the gnome keeps no clickable child and can't be tapped
            // again.
            Assert.Null(gnome.GetComponentInChildren<PowerupClickable>());
            Assert.Equal(2, Achievements.Instance.data.achievements.First(a => a.type == AchievementType.PowerUp).amount);
        }

        [Fact]
        public void AKiteTappedGivesItsBonusForItsTimeOnly()
        {
            Player.NewGame();
            PowerupClickable clickable = WaitFor<KitePowerup>();
            // The kite's settings, such as its duration, sit on the parent of the tap area.
            KitePowerup kite = clickable.transform.parent.GetComponent<KitePowerup>();

            clickable.Click();

            Assert.True(PowerupBonuses.kiteBonusIsActive);
            Assert.True(PowerupBonuses.Instance.kitePanel.activeSelf);
            // Which of the three kite bonuses turns on is not fixed, so any one of them passes.
            Assert.True(KitePowerup.cheaperRawMaterialsPowerupIsOn || KitePowerup.cheaperBuildingsUpgradePowerupIsOn || KitePowerup.higherTapPowerPowerupIsOn);
            // One second past the kite's duration lets its time run out; then the flag, the panel
            // and all three bonuses must be off.
            Engine.RunFor(kite.duration + 1);
            Assert.False(PowerupBonuses.kiteBonusIsActive);
            Assert.False(PowerupBonuses.Instance.kitePanel.activeSelf);
            Assert.False(KitePowerup.cheaperRawMaterialsPowerupIsOn || KitePowerup.cheaperBuildingsUpgradePowerupIsOn || KitePowerup.higherTapPowerPowerupIsOn);
        }

        [Fact]
        public void OfflineIncomeOnTheNextStartIsCountedFromTheTimeAwayAndTakenWithItsButton()
        {
            Player.NewGame();
            ulong money = global::Player.Instance.money;

            // The quit saves a clock one hour behind, so the restart measures an absence of 3600
            // seconds.
            StartAgainAfter(TimeSpan.FromHours(1));

            // The upper bound of 3610 leaves room for the few seconds of frames that the quit and
            // the restart run.
            Assert.InRange(OfflineIncomeManager.Instance.lastSecondsOffline, 3600, 3610);
            Assert.True(PanelManager.Instance.IsPanelVisible(global::Panel.OfflineIncome));
            Engine.RunFor(3f);
            // Shown takes the newest "Panel container" copy under the offline income panel.
            Transform panel = Shown(OfflineIncomePanel.Instance);
            string shown = panel.Find("Money").GetComponent<TextMeshProUGUI>().text;
            Tap(panel.Find("Take"));
            Assert.True(global::Player.Instance.money > money);
            // The money text must begin with the formatted amount actually added; the difference
            // is positive, since the line above checked that money rose.
            Assert.StartsWith(DisplayedAmount.GetDisplayedAmount((long)(global::Player.Instance.money - money)), shown);
            Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.OfflineIncome));
        }

        [Fact]
        public void AnAbsenceOfHalfAMinuteOrLessBringsNoOfflineIncome()
        {
            Player.NewGame();
            ulong money = global::Player.Instance.money;

            // 20 seconds away is below the half-minute limit, so no panel opens and the money must
            // not change.
            StartAgainAfter(TimeSpan.FromSeconds(20));
            Engine.RunFor(3f);

            Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.OfflineIncome));
            Assert.Equal(money, global::Player.Instance.money);
        }

        /// <summary>
        /// First throws when the list holds no achievement of that type.
        /// </summary>
        static Achievement Goal(AchievementType type) => Achievements.Instance.data.achievements.First(a => a.type == type);

        [Fact]
        public void AnAchievementReachedIsCollectedFromItsPanelForItsCrystalsAndItsSurplusCarriesOn()
        {
            Player.NewGame();
            Achievement goal = Goal(AchievementType.Crystals);
            // Adds exactly what the first level still needs plus 30: with 100 required and 10
            // already counted, 120 crystals are added and the amount becomes 130.
            Testing.Instance.AddCrystals((int)(goal.amountsRequired[0] - goal.amount + 30));
            Assert.True(goal.rewardCanBeCollected);
            // Reaching the goal spawns an unlock animation under its container.
            Assert.NotEqual(0, AchievementsPanel.Instance.achievementUnlockedAnimationContainer.transform.childCount);
            // Read after the top-up, so only the collected reward is compared.
            long crystals = global::Player.Instance.crystals;

            Menu.Instance.AchievementsButton();
            // Collect is found in the goal's own row of the achievements panel.
            Tap(goal.container.transform.Find("Collect"));

            Assert.Equal(crystals + goal.rewards[0], global::Player.Instance.crystals);
            Assert.Equal(1, goal.level);
            // The 30 over the first requirement stays in the amount, and the collected crystals
            // count toward this Crystals goal as well, hence 30 plus rewards[0].
            Assert.Equal(30 + goal.rewards[0], goal.amount);
            // Collecting one achievement counts once toward the achievement of kind Achievement.
            Assert.Equal(1, Goal(AchievementType.Achievement).amount);
        }

        [Fact]
        public void AnAchievementNotReachedCannotBeCollected()
        {
            Player.NewGame();
            // A new game has sold no car, so this goal can't be reached yet.
            Achievement goal = Goal(AchievementType.SellCar);
            long crystals = global::Player.Instance.crystals;

            Menu.Instance.AchievementsButton();
            Tap(goal.container.transform.Find("Collect"));

            // The tap landed on a button that isn't interactable, so the level and the crystals
            // stay as they were.
            Assert.False(goal.container.transform.Find("Collect").GetComponent<Button>().interactable);
            Assert.Equal(0, goal.level);
            Assert.Equal(crystals, global::Player.Instance.crystals);
        }

        [Fact]
        public void AFinishedAchievementLeavesTheSpritesOfTheOnesAfterItInPlace()
        {
            Player.NewGame();
            Achievement finished = Goal(AchievementType.Crystals); // the third in the list
            // A level equal to the number of required amounts marks every level of this goal as
            // done.
            finished.level = finished.amountsRequired.Count;

            Menu.Instance.AchievementsButton();

            // The goal that follows the finished one must still show its own sprite.
            Assert.Equal("achievements_4", Goal(AchievementType.Achievement).container.transform.Find("Image").GetComponent<Image>().sprite.name);
        }

        static Transform BonusBuyButton(string title) =>
            Shown(BonusesPanel.Instance).Find("Mask/Content").GetChild(Bonuses.Instance.GetBonusIndex(title)).Find("Buy");

        [Fact]
        public void ABonusBoughtWithCrystalsFromItsPanelRaisesItsLevelAndItsEffect()
        {
            Player.NewGame();
            // The title must match a bonus title exactly, since the bonus is found by
            // GetBonusIndex(title).
            const string title = "Bonus do zarobków - permanentnie";
            Bonus bonus = Bonuses.Instance.bonuses[Bonuses.Instance.GetBonusIndex(title)];
            long crystals = global::Player.Instance.crystals;
            // The price is read before the buy: the check below expects the next level to cost
            // more.
            int price = bonus.GetPrice();

            Menu.Instance.BonusesButton();
            // One second of frames after opening, before the buy button is looked up.
            Engine.RunFor(1f);
            Tap(BonusBuyButton(title));

            Assert.Equal(1, bonus.level);
            Assert.Equal(crystals - price, global::Player.Instance.crystals);
            // The earnings multiplier after one level is 1.05, compared to 3 decimals.
            Assert.Equal(1.05f, Bonuses.Instance.GetBonusToEarnings(), 3);
            Assert.True(bonus.GetPrice() > price);
            // The buy refreshed the panel: the crystal bonus can be bought again, the ad bonus waits for an ad.
            Assert.True(BonusBuyButton(title).GetComponent<Button>().interactable);
            // Picks the bonus whose price is 0; First throws if there is none.
            Assert.False(BonusBuyButton(Bonuses.Instance.bonuses.First(b => b.GetPrice() == 0).title).GetComponent<Button>().interactable);

            Tap(BonusBuyButton("Czas przygotowania magazynu - permanentnie")); // its step is -5: it takes time off
            // The tap goes to the refreshed panel without reopening it; after one level the
            // preparation time factor is 0.975.
            Assert.Equal(0.975f, Bonuses.Instance.GetReduceTimeOfProductPreparationInStorehouse(), 3);
        }

        [Fact]
        public void ABonusDearerThanTheCrystalsIsNotBoughtAndOffersTheCrystalsShop()
        {
            Player.NewGame();
            const string title = "Podwójna sprzedaż samochodów - permanentnie";
            long crystals = global::Player.Instance.crystals;

            Menu.Instance.BonusesButton();
            Tap(BonusBuyButton(title));

            // The level stays 0 and no crystals are taken when the price is over the player's
            // crystals.
            Assert.Equal(0, Bonuses.Instance.bonuses[Bonuses.Instance.GetBonusIndex(title)].level);
            Assert.Equal(crystals, global::Player.Instance.crystals);
            // Instead of the buy, the crystal shop panel opens.
            Assert.True(PanelManager.Instance.IsPanelVisible(global::Panel.BuyingCrystals));
        }

        /// <summary>The game's clock moved on by a number of days (as when the player comes back later).</summary>
        static void DaysLater(double days) => global::Player.serverTimeOffsetInSeconds = days * 86400;

        [Fact]
        public void TheNextDaysLoginRewardIsCollectedFromItsPanel()
        {
            Player.NewGame();
            try
            {
                // Set inside the try, so the finally block clears it even when an assertion fails;
                // one day ahead makes the first reward due.
                DaysLater(1);
                DailyLoginReward first = DailyLogin.Instance.rewards[0];
                ulong money = global::Player.Instance.money;
                // The reward's money is taken before the collect, which changes the reward's
                // state.
                long reward = first.Money();

                Menu.Instance.DailyLoginButton();
                Tap(Shown(DailyLoginPanel.Instance).Find("Collect"));

                Assert.Equal(RewardState.Collected, first.state);
                // The reward is a long, cast to ulong to add to the player's money.
                Assert.Equal(money + (ulong)reward, global::Player.Instance.money);
                Assert.Equal(1, Goal(AchievementType.DailyLogin).amount);
                // Within 4 seconds of frames the panel closes by itself.
                Engine.RunFor(4f);
                Assert.False(PanelManager.Instance.IsPanelVisible(global::Panel.DailyLogin));
            }
            finally { DaysLater(0); }
        }

        [Fact]
        public void NoLoginRewardBeforeItsTimeAndAMissedDayStartsTheRowAgain()
        {
            Player.NewGame();
            try
            {
                Menu.Instance.DailyLoginButton();
                Transform panel = Shown(DailyLoginPanel.Instance);
                Assert.False(panel.Find("Collect").GetComponent<Button>().interactable);
                // Before the reward is due, the label ends in a number of seconds, such as
                // "...12s".
                Assert.Matches(@"\d+s$", panel.Find("Time to collection").GetComponent<TextMeshProUGUI>().text); // the countdown
                Assert.False(DailyLogin.Instance.CanRewardBeCollected());

                // Two days ahead leaves a day out, so the row starts over: only the first reward
                // can be collected, and all the rest wait.
                DaysLater(2);
                // The panel is opened again after the clock moves, and the states are read after
                // that.
                Menu.Instance.DailyLoginButton();

                Assert.Equal(RewardState.CanCollect, DailyLogin.Instance.rewards[0].state);
                Assert.All(DailyLogin.Instance.rewards.Skip(1), r => Assert.Equal(RewardState.CantCollectYet, r.state));
            }
            finally { DaysLater(0); }
        }

        static Task AcceptTheFirstTask()
        {
            Menu.Instance.TasksButton();
            // The task is read before Accept is tapped, so the task returned is the one in the
            // first row, index 0.
            Task task = Tasks.Instance.tasksToSelectFrom[0];
            Tap(Shown(TasksPanel.Instance, "Select task").Find("Tasks").GetChild(0).Find("Accept"));
            return task;
        }

        [Fact]
        public void ATaskSelectedInItsPanelAndDonePaysItsReward()
        {
            Player.NewGame();
            ulong money = global::Player.Instance.money;
            long crystals = global::Player.Instance.crystals;
            Task task = AcceptTheFirstTask();
            Assert.Equal(TasksState.Selected, Tasks.Instance.state);
            Assert.True(PanelManager.Instance.IsPanelVisible(global::Panel.TaskSelected));

            // What the line reports for the task's kind: a car built, a worker trained, a
            // building upgraded or a tap on a stand.
            for (int i = 0; i < task.numberOfCarsToBuild; i++) Tasks.Instance.CarWasBuilt(Production.Instance.cars.First(c => c.id == task.carId));
            // Each counter is reported as often as the task needs; counts outside the task's kind
            // are 0 and their loops do nothing.
            for (int i = 0; i < task.numberOfWorkersToTrain; i++) Tasks.Instance.WorkerWasTrained();
            for (int i = 0; i < task.numberOfBuildingsToUpgrade; i++) Tasks.Instance.BuidlingWasUpgraded();
            for (int i = 0; i < task.numberOfRequiredTaps; i++) Tasks.Instance.TapWasDone();

            Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
            // The task's money and crystals are both paid once its last step is reported.
            Assert.Equal(money + (ulong)task.priceMoney, global::Player.Instance.money);
            Assert.Equal(crystals + task.priceCrystals, global::Player.Instance.crystals);
            // One finished task counts once toward the Task achievement.
            Assert.Equal(1, Goal(AchievementType.Task).amount);
        }

        [Fact]
        public void ACancelledTaskPaysNothingAndNewTasksComeAfterTheWaitOrForCrystals()
        {
            Player.NewGame();
            AcceptTheFirstTask();
            // Read after accepting, so only the cancel's effect is compared.
            ulong money = global::Player.Instance.money;
            long crystals = global::Player.Instance.crystals;

            Tap(Shown(TasksPanel.Instance, "Task selected").Find("Cancel the task"));
            // Half a second of frames lets the cancel take effect.
            Engine.RunFor(0.5f);

            Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
            Assert.Equal(money, global::Player.Instance.money);
            // The next tasks come about six hours later: between 5.9 and 6 hours from the current
            // UTC time.
            Assert.InRange((Tasks.Instance.timeWhenNewTasksWillBeAvailable - DateTime.UtcNow).TotalHours, 5.9, 6);

            // The panel of the cancelled task is closed before the Tasks button is used again.
            PanelManager.Instance.TryToClosePanel(global::Panel.TaskSelected);
            Menu.Instance.TasksButton();
            // Skip pays crystals to end the wait at once.
            Tap(Shown(TasksPanel.Instance, "Waiting for a new task").Find("Skip"));

            Assert.Equal(TasksState.NotSelected, Tasks.Instance.state);
            // The wait ends and exactly the skip price in crystals is taken.
            Assert.Equal(crystals - Tasks.Instance.priceInCrystalsToSkipWaiting, global::Player.Instance.crystals);
        }
    }
}
