// isb_Game, part: see Scenes.cs. Only the inspector values without which the code cannot run,
// each with a comment.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        // The production line: the world objects under the root "Production line", the build and
        // upgrade panels and the express line under the canvas. Objects are added in the order
        // their Start messages depend on one another (Production before the stands, Parking before
        // ProductionController and CarSeller, ProductionController before the stands).
        private static void BuildProductionLine(GameObject canvas)
        {
            GameObject line = new GameObject("Production line");

            // The panels the buildings' buttons open (the buttons' On Click in the inspector).
            var standPanel = Child(canvas, "Build or upgrade stand").AddComponent<BuildOrUpgradeStandPanel>();
            var buildingPanel = Child(canvas, "Upgrade parking or storehouse").AddComponent<UpgradeParkingOrStorehouse>();

            Child(line, "Production").AddComponent<Production>();

            // The storehouse: its appearance's objects; the progress bar shows only while a
            // subassembly is prepared (Subassemblies waits while it is active), so it starts inactive.
            GameObject storehouseObject = Child(line, "Storehouse");
            storehouseObject.SetActive(false); // inspector references are set before Awake runs
            var storehouse = storehouseObject.AddComponent<Storehouse>();
            var storehouseLook = storehouseObject.AddComponent<StorehouseAppearance>();
            storehouse.appearance = storehouseLook;
            storehouseLook.storehouse = storehouse;
            storehouseLook.graphicsContainer = Child(storehouseObject, "Graphics").AddComponent<SpriteRenderer>();
            storehouseLook.upgradeButton = Child(storehouseObject, "Upgrade button");
            storehouseLook.upgradeButton.AddComponent<Button>().onClick.AddListener(buildingPanel.ShowUpgradeStorehousePanel); // its On Click
            storehouseLook.upgradingContainer = Child(storehouseObject, "Upgrading container");
            storehouseLook.timer = Child(storehouseObject, "Timer");
            storehouseLook.upgradesContainer = Child(storehouseObject, "Upgrades");
            // Element i shows from level i on; the count the art has is not fixed by the code: 6 picked.
            storehouseLook.storehouseElements = Enumerable.Range(0, 6).Select(i => Child(storehouseLook.upgradesContainer, "Element " + i)).ToList();
            storehouseLook.storehouseProgressbar = Progressbar(storehouseObject);
            storehouseLook.storehouseProgressbar.gameObject.SetActive(false);
            storehouseObject.SetActive(true);

            // The forklift that brings bought materials: its boxes and the drop points by
            // storehouse level (positions picked near the storehouse).
            GameObject forkliftObject = Child(line, "Forklift");
            forkliftObject.SetActive(false);
            forkliftObject.transform.position = new Vector3(-3f, 0f, 0f);
            var forklift = forkliftObject.AddComponent<Forklift>();
            forklift.boxcarriedByForklift = Child(forkliftObject, "Carried box");
            forklift.leftBox = Child(line, "Left box");
            forklift.leftBox.transform.position = new Vector3(-1f, -0.2f, 0f);
            forklift.leftBox.SetActive(false);
            forklift.routeEnd = Point(line, "Route end", -1f, 0f);
            forklift.routeEndStorehouseLevelLowerThan20 = Point(line, "Route end level below 20", -1f, 0f);
            forklift.routeEndStorehouseLevelLowerThan40 = Point(line, "Route end level below 40", -1f, 0.25f);
            forklift.routeEndStorehouseGreaterEqual40 = Point(line, "Route end level 40 and more", -1f, 0.5f);
            forkliftObject.SetActive(true);

            BuildParking(line, buildingPanel);

            // The quality control stand's graphics show once the whole line is built.
            GameObject quality = Child(line, "Quality control");
            quality.AddComponent<QualityControlStand>();
            Child(quality, "Graphics").SetActive(false);
            Child(line, "ProductionController").AddComponent<ProductionController>().qualityControl = quality;

            // The line's waypoints, in the order Subassembly names them: 0 the storehouse, 1 stand 1,
            // 2 a turn, 3 stand 2, 4 stand 3, 5 a turn, 6 stand 4, 7 a turn, 8 stand 5, 9 quality
            // control, 10 the end (positions picked one unit apart).
            GameObject waypoints = Child(line, "Waypoints");
            float[,] at = { { 0, 0 }, { 1, 0 }, { 2, 0 }, { 2, 1 }, { 1, 1 }, { 0, 1 }, { 0, 2 }, { 1, 2 }, { 2, 2 }, { 3, 2 }, { 4, 2 } };
            List<Transform> path = Enumerable.Range(0, 11).Select(i => Point(waypoints, i.ToString(), at[i, 0], at[i, 1]).transform).ToList();

            // The five stands (names as the workers' stands in ImportData: frame, suspension,
            // engine, upholstery, body).
            string[] names = { "rama", "zawieszenie", "silnik", "tapicerka", "karoseria" };
            string[] work = { "frame", "suspension", "engine", "upholstery", "body" }; // WorkerAnimation's bool; "body" is the one the code names
            // Price and time of building each stand: nothing in the code fixes them, picked rising
            // from a first stand the start money (10000) pays for.
            int[] prices = { 1000, 5000, 20000, 60000, 150000 };
            float[] times = { 10f, 30f, 60f, 120f, 180f }; // at most the 180 s of a first upgrade
            for (int i = 0; i < 5; i++)
                BuildStand(line, i + 1, names[i], work[i], prices[i], times[i], standPanel);

            // Subassemblies: the prefab each new part is made from (a Subassembly whose waypoints
            // are the line's, sprites per waypoint: 7 before the car sprite, 4 for skipped stands)
            // and the container the parts go in.
            var subassemblies = Child(line, "Subassemblies").AddComponent<Subassemblies>();
            subassemblies.subassembliesContainer = Child(line, "Subassemblies container").transform;
            Subassembly part = Prefab<Subassembly>("Subassembly");
            part.transform.position = path[0].position; // parts appear at the storehouse
            part.waypoints = path;
            part.spriteRenderer = part.GetComponent<SpriteRenderer>();
            part.spritesFullCarUpgrade = Resources.LoadAll<Sprite>("Sprites/Subassemblies").Take(7).ToList();
            part.flipXFullCarUpgrade = Enumerable.Repeat(false, 7).ToList();
            part.spritesWhenStandWasSkipped = Resources.LoadAll<Sprite>("Sprites/Subassemblies skipped").Take(4).ToList();
            part.speed = 1f; // units a second, picked: about a second between waypoints
            subassemblies.subassemblyPrefab = part.gameObject;

            // The map's eras: the turns' and roads' sprites change with the era.
            var era = Child(line, "Era").AddComponent<Era>();
            era.upperTurn = Child(era.gameObject, "Upper turn").AddComponent<SpriteRenderer>();
            era.lowerTurn = Child(era.gameObject, "Lower turn").AddComponent<SpriteRenderer>();
            era.storehouseRoad = Child(era.gameObject, "Storehouse road").AddComponent<SpriteRenderer>();
            era.departureRoad = Child(era.gameObject, "Departure road").AddComponent<SpriteRenderer>();

            // The express line's button (its On Click accelerates) and its counter.
            GameObject express = Child(canvas, "Express line");
            express.SetActive(false);
            var expressLine = express.AddComponent<ExpressLine>();
            GameObject expressButton = Child(express, "Button");
            expressButton.AddComponent<Button>().onClick.AddListener(expressLine.Accelerate);
            GameObject counter = Child(express, "Counter");
            counter.SetActive(false);
            SetField(expressLine, "button", expressButton);
            SetField(expressLine, "counter", counter);
            SetField(expressLine, "timeLeftText", Child(counter, "Time left").AddComponent<TextMeshProUGUI>());
            express.SetActive(true);
        }

        // One stand with its appearance (buttons, lamp, timer, progress bar, quick buttons,
        // worker). Its buttons' On Click: build and upgrade open the panel, work taps, repair repairs.
        private static void BuildStand(GameObject line, int number, string name, string workerAnimation, int price, float time, BuildOrUpgradeStandPanel panel)
        {
            GameObject standObject = Child(line, "Stand " + number);
            standObject.SetActive(false);
            var stand = standObject.AddComponent<Stand>();
            var look = standObject.AddComponent<StandAppearance>();
            stand.number = number;
            stand.standName = name;
            stand.description = "Stanowisko - " + name; // the panel's translation key, picked
            stand.buildingPrice = price;
            stand.buildingTimeInSeconds = time;
            stand.durabilityMinAddedAfterUpgrade = 2; // the example in Stand.Start's comment
            stand.accuracyAddedAfterUpgrade = 2; // picked: 23 upgrades add 46%
            stand.clicksToRepair = 10; // picked
            stand.appearance = look;
            look.stand = stand;

            look.graphics = Child(standObject, "Graphics");
            look.buildingAppearance = Child(look.graphics, "Building").AddComponent<SpriteRenderer>();
            // One parent per level (maxLevel 24), each with the lamp's place "LampParent".
            GameObject levels = Child(look.graphics, "Levels");
            look.standUpgradesParent = Enumerable.Range(0, stand.maxLevel).Select(i => { GameObject l = Child(levels, i.ToString()); Child(l, "LampParent"); return l.transform; }).ToList();
            look.lamp = Child(look.graphics, "Lamp");
            look.lamp.AddComponent<Animator>();
            Child(look.lamp, "Red").AddComponent<SpriteRenderer>();
            Child(look.lamp, "Green").AddComponent<SpriteRenderer>();
            // One lamp sprite per five levels: 5 for levels 0..23.
            look.greenLampSprites = Resources.LoadAll<Sprite>("Sprites/Lamps/green").Take(5).ToList();
            look.redLampSprites = Resources.LoadAll<Sprite>("Sprites/Lamps/red").Take(5).ToList();

            look.createStandButton = Child(standObject, "Create button");
            look.createStandButton.AddComponent<Button>().onClick.AddListener(() => panel.ShowBuildPanel(stand));
            look.upgradeButton = Child(standObject, "Upgrade button");
            look.upgradeButton.AddComponent<Button>().onClick.AddListener(() => panel.ShowUpgradePanel(stand));
            look.workButton = Child(standObject, "Work button");
            look.workButton.AddComponent<Button>().onClick.AddListener(stand.TapByPlayer);
            look.repairButton = Child(standObject, "Repair button");
            look.repairButton.AddComponent<Button>().onClick.AddListener(stand.Repair);
            look.timer = Child(standObject, "Timer");
            look.buildingAndUpgradingContainer = Child(standObject, "Building and upgrading");
            look.progressbar = Progressbar(standObject);
            look.subassemblyProgressImage = Child(standObject, "Subassembly progress").AddComponent<Image>();
            look.maxRange = 1f; // the part's fill runs over the whole image

            // The quick buttons that buy the missing materials; the buttons are its direct
            // children (PayButton looks for QuickButtons on its parent).
            GameObject quick = Child(standObject, "Quick buttons");
            var quickButtons = quick.AddComponent<QuickButtons>();
            quickButtons.stand = stand;
            quickButtons.buttonLow = QuickButton(quick, "Low", out quickButtons.buttonLowText);
            quickButtons.buttonMedium = QuickButton(quick, "Medium", out quickButtons.buttonMediumText);
            quickButtons.buttonHigh = QuickButton(quick, "High", out quickButtons.buttonHighText);
            look.quickButtons = quickButtons;

            look.workerAnimation = Child(standObject, "Worker").AddComponent<WorkerAnimation>();
            look.workerAnimation.animationName = workerAnimation;
            standObject.SetActive(true);
        }

        // The parking: appearance, the car prefab and container, the driver's spots (ids
        // "parkingSpot01".."parkingSpot48", as ParkingDriver builds them), the car seller.
        private static void BuildParking(GameObject line, UpgradeParkingOrStorehouse panel)
        {
            GameObject parkingObject = Child(line, "Parking");
            parkingObject.SetActive(false);
            var parking = parkingObject.AddComponent<Parking>();
            var look = parkingObject.AddComponent<ParkingAppearance>();
            parking.appearance = look;
            parking.parkingCars = new List<ParkingCar>(); // a serialized list: Unity gives an empty one
            look.parking = parking;
            look.upgradeButton = Child(parkingObject, "Upgrade button");
            look.upgradeButton.AddComponent<Button>().onClick.AddListener(panel.ShowUpgradeParkingPanel); // its On Click
            look.graphicsContainer = Child(parkingObject, "Graphics");
            look.timer = Child(parkingObject, "Timer");
            look.parkingIsFull = Child(parkingObject, "Parking is full");
            look.numberOfCarsAndParkingCapacity = Child(parkingObject, "Number of cars").AddComponent<TextMeshProUGUI>();
            look.upgradingContainer = Child(parkingObject, "Upgrading container");
            look.upgradesContainer = Child(parkingObject, "Upgrades");
            // Element i shows from level i on; the count the art has is not fixed by the code: 6 picked.
            look.parkingAppearanceElements = Enumerable.Range(0, 6).Select(i => Child(look.upgradesContainer, "Element " + i)).ToList();
            look.carsContainer = Child(parkingObject, "Cars");
            parking.carsContainer = look.carsContainer;

            GameObject bar = Child(parkingObject, "Progressbar");
            var progressbar = bar.AddComponent<ParkingProgressbar>();
            progressbar.fillImage = Child(bar, "Fill").AddComponent<Image>();
            progressbar.buttonImage = Child(bar, "Button").AddComponent<Image>();
            progressbar.percentText = Child(bar, "Percent").AddComponent<TextMeshProUGUI>();
            progressbar.animationsContainer = Child(bar, "Animations");
            look.parkingProgressbar = progressbar;
            bar.SetActive(false);

            // The car prefab: a ParkingCar (with its Animator) whose graphics are its sprite.
            ParkingCar car = Prefab<ParkingCar>("Parking car");
            car.graphics = car.GetComponent<SpriteRenderer>();
            // Its "Disappear" clip's animation events: half-way the cash is shown and paid, unless
            // the merchant bought the car ("Sell" set); at the end the car leaves the parking
            // (times picked).
            Animator carAnimator = car.GetComponent<Animator>();
            carAnimator.AddClipEvent("Disappear", 0.5f, "ShowCashAnimation", unless: "Sell");
            carAnimator.AddClipEvent("Disappear", 1f, "RemoveCarFromParking");
            parking.carPrefab = car.gameObject;

            var driver = parkingObject.AddComponent<ParkingDriver>();
            GameObject spots = Child(parkingObject, "Spots");
            driver.parkingSpots = Enumerable.Range(1, 48).Select(n => Spot(spots, "parkingSpot" + n.ToString("00"), n, 6f + (n - 1) % 8, (n - 1) / 8)).ToList();
            driver.awayWaypoint = Spot(spots, "away", 0, 15f, 0f);
            driver.awayWaypoint.isParkingSpot = false;
            driver.undergroundParkingSpot = Spot(spots, "underground", 0, 14f, 0f);
            driver.undergroundParkingSpot.isUndergroundParkingSpot = true;
            parkingObject.SetActive(true);

            Child(line, "CarSeller").AddComponent<CarSeller>();
        }

        private static Waypoint Spot(GameObject parent, string id, int number, float x, float y)
        {
            var spot = Point(parent, id, x, y).AddComponent<Waypoint>();
            spot.id = id;
            spot.isParkingSpot = true;
            spot.parkingSpotNumber = number;
            return spot;
        }

        private static GameObject Point(GameObject parent, string name, float x, float y)
        {
            GameObject point = Child(parent, name);
            point.transform.position = new Vector3(x, y, 0f);
            return point;
        }

        // A stand's or the storehouse's progress bar: fill, button, percent and smoke container.
        private static StandAndStorehouseProgressbar Progressbar(GameObject parent)
        {
            GameObject bar = Child(parent, "Progressbar");
            var progressbar = bar.AddComponent<StandAndStorehouseProgressbar>();
            progressbar.fillImage = Child(bar, "Fill").AddComponent<Image>();
            progressbar.buttonImage = Child(bar, "Button").AddComponent<Image>();
            progressbar.percentText = Child(bar, "Percent").AddComponent<TextMeshProUGUI>();
            progressbar.animationsContainer = Child(bar, "Animations");
            return progressbar;
        }

        private static Button QuickButton(GameObject quick, string name, out Text text)
        {
            GameObject button = Child(quick, name);
            text = Child(button, "Amount").AddComponent<Text>();
            return button.AddComponent<Button>();
        }
    }
}
