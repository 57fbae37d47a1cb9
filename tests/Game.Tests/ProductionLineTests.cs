using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The production line: stands, raw materials, cars, parking, storehouse, eras.</summary>
    [Collection("engine")]
    public class ProductionLineTests
    {
        /// <summary>
        /// Paths from the scene root to the panels' prefab copies.
        /// </summary>
        private const string StandPanel = "Canvas/Build or upgrade stand/";
        private const string BuildingPanel = "Canvas/Upgrade parking or storehouse/";

        /// <summary>Runs host commands, as the player's taps reach the game; a failed one fails the test.</summary>
        private static void Host(params string[] commands)
        {
            foreach (string command in commands)
            {
                var output = new StringWriter();
                global::Host.Commands.Run(command, output);
                Assert.DoesNotContain("error:", output.ToString());
                Assert.DoesNotContain("not interactable", output.ToString());
            }
        }

        /// <summary>No exception thrown through the line's classes (other parts of the scene are other tests' business).</summary>
        private static void AssertNoLineException()
        {
            // Matched as stack-frame prefixes: "at Subassembl" covers both Subassembly and
            // Subassemblies, and "at Era." keeps out other names that start with Era.
            string[] line = { "at Stand", "at Storehouse", "at Parking", "at Subassembl", "at Production", "at Forklift", "at CarSeller", "at Era.", "at QualityControlStand", "at QuickButtons", "at WorkerAnimation" };
            Assert.DoesNotContain(Engine.Exceptions, e => line.Any(l => (e.StackTrace ?? "").Contains(l)));
        }

        /// <summary>
        /// As long, so a price subtracted from money is signed arithmetic.
        /// </summary>
        private static long Money() => (long)global::Player.Instance.money;

        private static Stand Stand(int number) => ProductionController.Instance.GetStand(number);

        private static void BuildStand(int number)
        {
            Host($"click Production line/Stand {number}/Create button", $"click {StandPanel}Build stand(Clone)/Construct button");
        }

        /// <summary>Stand 1 built; its one starting material went into the first part, tapped to the
        /// end; the stand then waits for materials.</summary>
        private static void StandOneOutOfMaterials()
        {
            Player.NewGame();
            BuildStand(1);
            Player.RunUntil(() => Stand(1).subassembly != null);
            // Work is tapped until the part leaves the stand; more than 50 taps fails the test.
            for (int taps = 0; Stand(1).subassembly != null; taps++)
            {
                Assert.True(taps < 50, "the part does not leave stand 1");
                Host("click Production line/Stand 1/Work button");
            }
            Assert.Equal(StandState.NoMaterials, Stand(1).state);
        }

        [Fact]
        public void BuildingAStandChargesItsPriceAndAfterItsTimeTheStandWorksAndTheNextOpens()
        {
            Player.NewGame();
            long money = Money();

            BuildStand(1);

            Assert.Equal(money - Stand(1).buildingPrice, Money());
            Assert.Equal(StandState.Building, Stand(1).state);
            Engine.RunFor(Stand(1).buildingTimeInSeconds + 1f);
            Assert.True(Stand(1).WasBuilt());
            Assert.Equal(StandState.Available, Stand(2).state);
            AssertNoLineException();
        }

        [Fact]
        public void AStandCannotBeBuiltWithoutItsPrice()
        {
            Player.NewGame();
            // Leaves exactly one less than the price: money 1000 and price 300 subtract 701,
            // leaving 299.
            Host("call Testing.SubtractMoney " + (Money() - Stand(1).buildingPrice + 1));
            Host("click Production line/Stand 1/Create button");
            var output = new StringWriter();

            // Run directly, since the Host helper fails the test on the "not interactable" this
            // expects.
            global::Host.Commands.Run($"click {StandPanel}Build stand(Clone)/Construct button", output);

            Assert.Contains("not interactable", output.ToString());
            Assert.Equal(StandState.Available, Stand(1).state);
            Assert.Equal(Stand(1).buildingPrice - 1, Money());
        }

        [Fact]
        public void UpgradingAStandChargesThePriceRunsItsTimeAndRaisesLevelAccuracyAndDurability()
        {
            Player.NewGame();
            BuildStand(1);
            Engine.RunFor(Stand(1).buildingTimeInSeconds + 1f);
            long money = Money();

            Host("click Production line/Stand 1/Upgrade button", $"click {StandPanel}Upgrade stand(Clone)/Upgrade button");

            Assert.Equal(money - UpgradeTimeAndPrice.Instance.GetStandUpgradePrice(1), Money());
            Assert.Equal(StandState.Upgrading, Stand(1).state);
            var timeLeft = GameObject.Find("Production line/Stand 1/Timer/Build or upgrade timer(Clone)/Frame/Time").GetComponent<UnityEngine.UI.Text>();
            string atStart = timeLeft.text;
            // Two seconds short the level has not risen; three more, one past the full time, it
            // has.
            Engine.RunFor(UpgradeTimeAndPrice.Instance.GetStandUpgradeTime(1) - 2f);
            Assert.NotEqual(atStart, timeLeft.text); // the timer counts down
            Assert.Equal(0, Stand(1).level);
            Engine.RunFor(3f);
            Assert.Equal(1, Stand(1).level);
            Assert.Equal(Stand(1).accuracyAddedAfterUpgrade, Stand(1).accuracy);
            Assert.Equal(global::Stand.startDurabilityMin + Stand(1).durabilityMinAddedAfterUpgrade, Stand(1).durablityMin);
            Assert.NotEqual(StandState.Upgrading, Stand(1).state);
            AssertNoLineException();
        }

        [Fact]
        public void BuyingMaterialsWithAQuickButtonCostsStorehousesPriceAndAddsThemToThatStand()
        {
            StandOneOutOfMaterials();
            long money = Money();
            int price = Storehouse.Instance.GetPriceForBuyingMaterials(1, 5, false);

            Host("click Production line/Stand 1/Quick buttons/Medium");

            Assert.Equal(100, price); // 5 units at the list price 20
            Assert.Equal(money - price, Money());
            Assert.Equal(5, Storehouse.Instance.GetMaterialsOnStand(1));
            Assert.Equal(0, Storehouse.Instance.GetMaterialsOnStand(2));
        }

        [Fact]
        public void AStandWithTooFewMaterialsCannotStartWorkUntilTheyAreBought()
        {
            StandOneOutOfMaterials();

            // Ten seconds show that materials do not come back by themselves.
            Engine.RunFor(10f);
            Host("click Production line/Stand 1/Work button");

            Assert.Equal(StandState.NoMaterials, Stand(1).state);
            Assert.Null(Stand(1).subassembly);
            Assert.Empty(Subassemblies.Instance.data.subassemblies);
            Host("click Production line/Stand 1/Quick buttons/Low");
            Player.RunUntil(() => Stand(1).subassembly != null, 10f);
        }

        [Fact]
        public void ACarMadeOnTheWholeLineIsParkedAndSoldForMoney()
        {
            Player.NewGame();
            // Enough money for every stand and every currency skip.
            Host("call Testing.AddMoney 300000");
            BuildStand(1);
            Engine.RunFor(Stand(1).buildingTimeInSeconds + 1f);
            for (int number = 2; number <= 5; number++)
            {
                BuildStand(number);
                Engine.RunFor(1f);
                // The currency skip ends the build at once instead of waiting its time.
                Host($"click Production line/Stand {number}/Timer/Build or upgrade timer(Clone)/Skip currency button");
                Engine.RunFor(1f);
            }
            for (int number = 1; number <= 5; number++)
            {
                // A copy per pass for the lambda below, instead of the loop's shared variable.
                int n = number;
                Player.RunUntil(() => Stand(n).subassembly != null);
                for (int taps = 0; Stand(n).subassembly != null; taps++)
                {
                    Assert.True(taps < 50, "the part does not leave stand " + n);
                    Host($"click Production line/Stand {n}/Work button");
                }
            }
            Player.RunUntil(() => Parking.Instance.parkingCars.Count == 1);
            ParkingCar car = Parking.Instance.parkingCars[0];
            long money = Money();

            // Selling takes longer than the default minute of waiting.
            Player.RunUntil(() => Parking.Instance.parkingCars.Count == 0, 120f);

            Assert.True(car.price >= Production.Instance.cars[0].MinPrice());
            Assert.Equal(money + car.price, Money());
            AssertNoLineException();
        }

        [Fact]
        public void UpgradingTheParkingChargesThePriceAndAddsSpotsAfterItsTime()
        {
            Player.NewGame();
            long money = Money();
            int spots = Parking.Instance.parkingSpotsNumber;

            Host("click Production line/Parking/Upgrade button", $"click {BuildingPanel}Upgrade parking(Clone)/Upgrade button");

            Assert.Equal(money - UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(1), Money());
            Engine.RunFor(UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(1, UpgradeBuildingType.Parking) + 1f);
            Assert.Equal(1, Parking.Instance.level);
            Assert.Equal(spots + Parking.Instance.spotsAddedAfterEachUpgrade, Parking.Instance.parkingSpotsNumber);
            // 16 is the spot count after this first upgrade; no car is parked.
            Assert.Equal("0/16", GameObject.Find("Production line/Parking/Number of cars").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Fact]
        public void AStorehouseUpgradeRunsItsTimeRaisesLevelAndCapacityAndStopsAtTheMaximumLevel()
        {
            Player.NewGame();
            long money = Money();
            int capacity = Storehouse.Instance.capacity;
            float time = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(1, UpgradeBuildingType.Storehouse);

            Host("click Production line/Storehouse/Upgrade button", $"click {BuildingPanel}Upgrade storehouse(Clone)/Upgrade button");

            Assert.Equal(money - UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(1), Money());
            Engine.RunFor(time - 2f);
            Assert.Equal(0, Storehouse.Instance.level);
            Engine.RunFor(3f);
            Assert.Equal(1, Storehouse.Instance.level);
            Assert.Equal(capacity + Storehouse.Instance.capacityAddedAfterEachUpgrade, Storehouse.Instance.capacity);

            // Set one below the maximum directly in the data, skipping the upgrades between.
            Storehouse.Instance.data.level = Storehouse.Instance.maxLevel - 1;
            Host("click Production line/Storehouse/Upgrade button");
            var button = GameObject.Find(BuildingPanel + "Upgrade storehouse(Clone)/Upgrade button").GetComponent<UnityEngine.UI.Button>();
            Assert.True(Storehouse.Instance.IsAtMaxLevel());
            Assert.False(button.interactable);
            // Invoke ignores interactable, so this checks that the handler itself refuses.
            button.onClick.Invoke(); // even pressed, the MAX button starts nothing
            Assert.False(Storehouse.Instance.upgradingInProgress);
        }

        [Fact]
        public void TheNextEraComesOnlyWithEveryStandAndTheStorehouseAtItsLevel()
        {
            Player.NewGame();
            Host("call Testing.BuildAllStands");
            // Level 3, so UpgradeStands brings every stand to 4; the era also needs the storehouse
            // at 9.
            foreach (Stand stand in ProductionController.Instance.stands) stand.data.level = 3;
            Storehouse.Instance.data.level = 8;

            Host("call Testing.UpgradeStands"); // every stand at level 4, the storehouse at 8
            Assert.Equal(1, Era.Instance.GetEra());

            Storehouse.Instance.data.level = 9;
            Host("call Testing.UpgradeStands");
            Assert.Equal(2, Era.Instance.GetEra());
        }

        [Fact]
        public void APartLeftOnTheLineMovesOnAfterASecondStart()
        {
            Player.NewGame();
            // Eight seconds with every stand built puts parts on the line before the quit.
            Host("call Testing.BuildAllStands", "wait 8");
            Assert.NotEmpty(global::Player.Instance.subassembliesData.subassemblies);

            // No time away: the restart is at the same moment, so only the part's restore is
            // tested.
            Player.StartAgainAfter(System.TimeSpan.Zero);
            Engine.RunFor(2f);
            Assert.NotEmpty(Subassemblies.Instance.subassembliesGameObjects);
            AssertNoLineException();
        }

        [Fact]
        public void TheWholeLineBuiltAddsAnEraWhoseRoadsShowOnTheNextStart()
        {
            Player.NewGame();
            Sprite[] storehouseRoads = Resources.LoadAll<Sprite>("Sprites/Roads/road storehouse-0");
            // The first era shows the first sprite of the road sheet; after the next era it is the
            // second.
            Assert.Same(storehouseRoads[0], Era.Instance.storehouseRoad.sprite);

            Host("call Testing.BuildAllStands");
            Assert.Equal(1, Era.Instance.GetEra());
            Player.StartAgainAfter(System.TimeSpan.Zero);

            Assert.Equal(1, Era.Instance.GetEra());
            Assert.Same(Resources.LoadAll<Sprite>("Sprites/Roads/road storehouse-0")[1], Era.Instance.storehouseRoad.sprite);
            Assert.Same(Resources.LoadAll<Sprite>("Sprites/Turns/upper/upper turn-0")[0], Era.Instance.upperTurn.sprite);
        }
    }
}
