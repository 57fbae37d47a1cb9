using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;

namespace Game.Tests
{
    /// <summary>The cars screen (ProductionPanel), opened as Menu's production button opens it.</summary>
    [Collection("engine")]
    public class CarsScreenTests
    {
        /// <summary>A car's container on the open cars screen: the car id's child of its content.</summary>
        static Transform CarContainer(int car) =>
            Enumerable.Range(0, ProductionPanel.Instance.transform.childCount).Select(i => ProductionPanel.Instance.transform.GetChild(i))
                .Last(t => t.name == "All cars(Clone)").Find("Mask/Content").GetChild(car);

        /// <summary>
        /// The button exists only while the car can be developed; for a car above the player's
        /// prestige the container holds only "Prestige".
        /// </summary>
        static Transform DevelopButton(int car) => CarContainer(car).Find("Development available/Develop button");

        static CarInformation Car(int id) => Production.Instance.cars[id];

        [Fact]
        public void DevelopingACarTakesItsPriceAndEndsWhenItsTimeIsOver()
        {
            Player.NewGame();
            global::Player.AddMoney(300000); // car 1 costs 300,000; prestige 0 is enough for it
            ulong money = global::Player.Instance.money;

            Menu.Instance.ProductionButton();
            // The price is taken at the tap, before any time passes.
            Tap(DevelopButton(1));

            Assert.Equal(money - 300000, global::Player.Instance.money);
            Assert.Equal(CarStatus.DevelopmentInProgress, Car(1).carStatus);
            // 1790 + 15 = 1805 seconds fall on either side of the 1800 seconds of development, so
            // the status is read just before and just after the end.
            RunLong(1790f); // 30 minutes of development
            Assert.Equal(CarStatus.DevelopmentInProgress, Car(1).carStatus);
            RunLong(15f);
            Assert.Equal(CarStatus.Developed, Car(1).carStatus);
            Assert.Same(Car(1), Production.Instance.currentlyManufacturedCar);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ACarThePlayerCannotPayForIsRefused()
        {
            Player.NewGame();
            ulong money = global::Player.Instance.money; // the start money, short of car 1's 300,000

            Menu.Instance.ProductionButton();
            Transform develop = DevelopButton(1);
            Tap(develop);

            // The refused tap leaves the button not interactable and changes neither the money nor
            // the car's status.
            Assert.False(develop.GetComponent<Button>().interactable);
            Assert.Equal(money, global::Player.Instance.money);
            Assert.Equal(CarStatus.CanBeDeveloped, Car(1).carStatus);
        }

        [Fact]
        public void ACarAboveThePlayersPrestigeShowsItsRequirementInsteadOfItsDevelopment()
        {
            Player.NewGame();
            global::Player.AddMoney(10000000);

            Menu.Instance.ProductionButton();
            // One frame lets the screen build its car containers before they are read.
            Engine.Frame();

            Assert.Equal(CarStatus.TooLowPrestige, Car(3).carStatus); // car 3 needs prestige 1
            Assert.Equal(new[] { "Prestige" }, CarContainer(3).Cast<Transform>().Select(t => t.name));
            Assert.Contains("1", CarContainer(3).Find("Prestige/Requirements").GetComponent<TMPro.TextMeshProUGUI>().text);
        }
    }
}
