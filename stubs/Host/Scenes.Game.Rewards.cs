// isb_Game, part: see Scenes.cs. Only the inspector values without which the code cannot run,
// each with a comment.
using System;
using System.Collections.Generic;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildRewards(GameObject canvas)
        {
            // The managers first: their Start loads the data that the panels and power-ups below
            // read in theirs (RawMaterials, QuickUpgrades and Bonuses come earlier still, in BuildGame).
            foreach (Type type in new[] { typeof(Achievements), typeof(Tasks), typeof(TasksPanel), typeof(DailyLogin), typeof(Merchant), typeof(MerchantPanel), typeof(Bankruptcy), typeof(BankruptcyPanel), typeof(Ads), typeof(RedeemCode) })
                Child(canvas, type.Name).AddComponent(type);

            BuildPowerups(canvas);

            // The bonuses panel: the earnings-bonus countdown ("Text" under its container) and
            // the button that offers it again.
            GameObject bonusesObject = Child(canvas, "BonusesPanel");
            bonusesObject.SetActive(false); // the inspector values are set before Start
            var bonusesPanel = bonusesObject.AddComponent<BonusesPanel>();
            GameObject earningsContainer = Child(bonusesObject, "Bonus to earnings");
            Child(earningsContainer, "Text").AddComponent<TextMeshProUGUI>();
            SetField(bonusesPanel, "bonusToEarningsContainer", earningsContainer);
            SetField(bonusesPanel, "bonusToEarningsButton", Child(bonusesObject, "Bonus to earnings button"));
            bonusesObject.SetActive(true);
            // The panel prefab: one container per bonus in the list's order, each buy button with
            // its click sound; the first (the earnings bonus) is paid with an ad.
            Transform bonusesContent = Resources.Load<GameObject>("Panels/Bonuses/Panel container").transform.Find("Mask/Content");
            for (int i = 0; i < 19; i++)
                Part<ButtonSound>(bonusesContent.Find("Bonus " + (i + 1) + "/Buy"));
            Part<AdButton>(bonusesContent.Find("Bonus 1/Buy"));

            // Achievements and daily login: the menu buttons' pulse animators and the container
            // of the "achievement unlocked" popup.
            var achievementsPanel = Child(canvas, "AchievementsPanel").AddComponent<AchievementsPanel>();
            achievementsPanel.menuPulseAnimator = Child(canvas, "Achievements button").AddComponent<Animator>();
            achievementsPanel.achievementUnlockedAnimationContainer = Child(canvas, "Achievement unlocked");
            Prefab<AchievementUnlockedAnimation>("Panels/Achievements/Achievement unlocked animation"); // the popup's script
            GameObject dailyLoginObject = Child(canvas, "DailyLoginPanel");
            dailyLoginObject.SetActive(false); // the animator is set before Start opens the panel
            dailyLoginObject.AddComponent<DailyLoginPanel>().menuPulseAnimator = Child(canvas, "Daily login button").AddComponent<Animator>();
            dailyLoginObject.SetActive(true);

            // Offline income: the list of objects kept hidden until the panel is decided (none
            // here); the panel prefab's UI references, ten boxes (one per hour of the largest
            // storehouse).
            var offlineIncome = new GameObject("OfflineIncomeManager");
            offlineIncome.SetActive(false);
            offlineIncome.AddComponent<OfflineIncomeManager>().hiddenGameObjects = new List<GameObject>();
            offlineIncome.SetActive(true);
            var offlineUI = Prefab<OfflineIncomePanelUI>("Panels/Offline income/Panel container");
            offlineUI.time = offlineUI.transform.Find("Time").gameObject;
            offlineUI.money = offlineUI.transform.Find("Money").GetComponent<TextMeshProUGUI>();
            offlineUI.take = offlineUI.transform.Find("Take").GetComponent<Button>();
            offlineUI.takeX2 = offlineUI.transform.Find("Take x2").GetComponent<Button>();
            offlineUI.boxes = new List<BoxUI>();
            for (int i = 0; i < 10; i++)
            {
                var box = Part<BoxUI>(offlineUI.transform.Find("Boxes/Box " + (i + 1)));
                box.box = box.transform.Find("Box").GetComponent<Image>();
                box.timeBackground = box.transform.Find("Time background").gameObject;
                box.hourText = box.transform.Find("Hour").gameObject;
                offlineUI.boxes.Add(box);
            }
            Child(canvas, "OfflineIncomePanel").AddComponent<OfflineIncomePanel>();

            // The great offer: the menu button it shows for two hours, its pulsing badge and
            // countdown; the panel prefab's two store price labels (the store writes its prices
            // there) and the IAP button of the offer.
            GameObject greatOfferObject = new GameObject("GreatOffer");
            greatOfferObject.SetActive(false);
            var greatOffer = greatOfferObject.AddComponent<GreatOffer>();
            GameObject offerButton = Child(canvas, "Great offer button");
            offerButton.AddComponent<Button>();
            offerButton.SetActive(false);
            SetField(greatOffer, "panelButton", offerButton.GetComponent<Button>());
            SetField(greatOffer, "percent", Child(offerButton, "Percent"));
            SetField(greatOffer, "duration", Child(offerButton, "Duration").AddComponent<TextMeshProUGUI>());
            greatOfferObject.SetActive(true);
            var greatOfferUI = Prefab<GreatOfferPanelUI>("Panels/Great offer/Panel container");
            greatOfferUI.priceCrystals = greatOfferUI.transform.Find("Crystals/Price").GetComponent<Text>();
            greatOfferUI.priceCrystals.text = "49,99 zł";
            greatOfferUI.priceBoxes = greatOfferUI.transform.Find("Boxes/Price").GetComponent<Text>();
            greatOfferUI.priceBoxes.text = "19,99 zł";
            greatOfferUI.amountOfBoxes = greatOfferUI.transform.Find("Amount of boxes").GetComponent<TextMeshProUGUI>();
            greatOfferUI.oldPrice = greatOfferUI.transform.Find("Old price").GetComponent<TextMeshProUGUI>();
            greatOfferUI.buy = greatOfferUI.transform.Find("Buy").GetComponent<IAPButton>();
            greatOfferUI.buy.productId = "greatoffer";
            // The menu button's OnClick opens the offer's panel.
            offerButton.GetComponent<Button>().onClick.AddListener(Child(canvas, "GreatOfferPanel").AddComponent<GreatOfferPanel>().ShowPanel);

            // Buying crystals: the top bar's free-crystals button and label; the panel prefab's
            // six store offers (their product ids name the crystals they give) and the ad offer.
            GameObject buyingObject = Child(canvas, "BuyingCrystalsPanel");
            buyingObject.SetActive(false);
            var buying = buyingObject.AddComponent<BuyingCrystalsPanel>();
            GameObject freeButton = Child(canvas, "Free crystals button");
            SetField(buying, "freeCrystals", freeButton.AddComponent<Button>());
            SetField(buying, "freeCrystalsText", Child(freeButton, "Text").AddComponent<TextMeshProUGUI>());
            buyingObject.SetActive(true);
            var buyingUI = Prefab<BuyingCrystalsPanelUI>("Panels/Buying crystals/Panel container");
            foreach (int crystals in new[] { 250, 850, 2000, 5000, 12000, 35000 })
                buyingUI.transform.Find("Offers container/" + crystals + " crystals/Buy").GetComponent<IAPButton>().productId = crystals + "crystals";
            buyingUI.freeTextContainer = buyingUI.transform.Find("Free").gameObject;
            buyingUI.adOffer = new CrystalsOfferUI
            {
                amountOfCrystals = buyingUI.transform.Find("Ad offer/Amount of crystals").GetComponent<TextMeshProUGUI>(),
                buy = buyingUI.transform.Find("Ad offer/Buy").GetComponent<Button>(),
            };
            buyingUI.adOfferWaitTime = buyingUI.transform.Find("Ad offer/Wait time").GetComponent<TextMeshProUGUI>();

            // The free crystals box: its button (its OnClick calls Collect), the countdown label
            // and the countdown's container.
            GameObject boxObject = Child(canvas, "Free crystals box");
            boxObject.SetActive(false);
            var freeBox = boxObject.AddComponent<FreeCrystalsBox>();
            var boxButton = Child(boxObject, "Button").AddComponent<Button>();
            boxButton.onClick.AddListener(freeBox.Collect);
            SetField(freeBox, "button", boxButton);
            GameObject timeContainer = Child(boxObject, "Time");
            SetField(freeBox, "timeContainer", timeContainer);
            SetField(freeBox, "timeLeft", Child(timeContainer, "Text").AddComponent<TextMeshProUGUI>());
            boxObject.SetActive(true);

            // The merchant's animation prefab: its figure, whose button opens his offer.
            Resources.Load<GameObject>("Animations/Mechant animation").transform.Find("Merchant");

            // The piggy bank panel prefab: the crystals label and the IAP button.
            var piggyUI = Prefab<PiggyBankPanelUI>("Panels/Piggy bank/Panel container");
            piggyUI.amountOfCrystals = piggyUI.transform.Find("Amount of crystals").GetComponent<TextMeshProUGUI>();
            piggyUI.buy = piggyUI.transform.Find("Buy").GetComponent<IAPButton>();
            piggyUI.buy.productId = "piggybank";
            Child(canvas, "PiggyBankPanel").AddComponent<PiggyBankPanel>();

            // Prestige (not a singleton: the top bar's prestige button and the sheikh call it) and
            // the money rain it plays, which lives on a canvas of its own kept across loads.
            Child(canvas, "Prestige").AddComponent<Prestige>();
            Child(new GameObject("Rain of money canvas"), "RainOfMoneyAnimation").AddComponent<RainOfMoneyAnimation>();
        }

        // Power-ups: PowerupsController reads its pick-ups and spawn points from the containers'
        // children in Awake, so they are all made before it wakes.
        private static void BuildPowerups(GameObject canvas)
        {
            GameObject root = new GameObject("Powerups");
            root.SetActive(false);
            var controller = root.AddComponent<PowerupsController>();
            GameObject planes = Child(root, "Planes"), gnomes = Child(root, "Gnomes"), kites = Child(root, "Kites"), roes = Child(root, "Roes");
            GameObject gnomePoints = Child(root, "Gnome positions"), kitePoints = Child(root, "Kite positions"), roePoints = Child(root, "Roe positions");
            SetField(controller, "_planePowerupsContainer", planes.transform);
            SetField(controller, "_gnomePowerupsContainer", gnomes.transform);
            SetField(controller, "_kitePowerupsContainer", kites.transform);
            SetField(controller, "_roePowerupsContainer", roes.transform);
            SetField(controller, "_gnomePositionsContainer", gnomePoints.transform);
            SetField(controller, "_kitePositionsContainer", kitePoints.transform);
            SetField(controller, "_roePositionsContainer", roePoints.transform);
            for (int i = 0; i < 3; i++)
            {
                Child(gnomePoints, "Point " + i).transform.position = new Vector3(-4 + 4 * i, -3);
                Child(kitePoints, "Point " + i).transform.position = new Vector3(-4 + 4 * i, 4);
                Child(roePoints, "Point " + i).transform.position = new Vector3(-4 + 4 * i, -5);
            }

            // Each pick-up: its id, how long it stays (seconds) and the random wait before it
            // shows (seconds); the last plane is the super plane. Planes pay the car's price times
            // their multiplier, the gnome its crystals, kites and roes a timed bonus factor.
            PlanePowerup Plane(GameObject parent, string id, int multiplier, bool fast, bool oneOfMany)
            {
                var plane = Powerup<PlanePowerup>(parent, id, 0, 60, 120);
                SetField(plane, "_bonusMultiplier", multiplier);
                SetField(plane, "_isFastPlane", fast);
                plane.isOneOfManyPlanes = oneOfMany;
                return plane;
            }
            Plane(planes, "Plane 1", PlanePowerup.minBonusMultiplier, false, false);
            Plane(planes, "Plane 2", 5, false, false);
            Plane(planes, "Super plane", PlanePowerup.maxBonusMultiplier, true, false);
            GameObject manyPlanes = Child(root, "Many planes");
            var many = new List<PlanePowerup>();
            for (int i = 0; i < 5; i++) many.Add(Plane(manyPlanes, "Many plane " + i, PlanePowerup.minBonusMultiplier, false, true));
            SetField(controller, "manyPlanes", many);
            SetField(Powerup<GnomePowerup>(gnomes, "Gnome", 10, 90, 180), "_bonusCrystals", 5);
            Kite(kites, "Kite cheaper raw materials", KitePowerupType.CheaperRawMaterials, 0.8f);
            Kite(kites, "Kite cheaper upgrades", KitePowerupType.CheaperBuildingsUpgrade, 0.8f);
            Kite(kites, "Kite tap power", KitePowerupType.HigherTapPower, 2f);
            Roe(roes, "Roe instant sell", RoePowerupType.InstantSellCars, 1f);
            Roe(roes, "Roe faster selling", RoePowerupType.FasterCarsSelling, 0.75f);
            Roe(roes, "Roe faster production", RoePowerupType.FasterCarsProduction, 0.75f);
            Roe(roes, "Roe expensive cars", RoePowerupType.MoreExpensiveCars, 1.3f);
            root.SetActive(true);

            // The kite and roe bonus badges with their countdowns, and where the info panel opens.
            GameObject badgesObject = Child(canvas, "PowerupBonuses");
            badgesObject.SetActive(false);
            var badges = badgesObject.AddComponent<PowerupBonuses>();
            badges.panelsContainer = badgesObject.transform;
            badges.kitePanel = Child(badgesObject, "Kite bonus");
            badges.kitePanelTimeLeft = Child(badges.kitePanel, "Time left").AddComponent<TextMeshProUGUI>();
            badges.kitePanel.SetActive(false);
            badges.roePanel = Child(badgesObject, "Roe bonus");
            badges.roePanelTimeLeft = Child(badges.roePanel, "Time left").AddComponent<TextMeshProUGUI>();
            badges.roePanel.SetActive(false);
            badgesObject.SetActive(true);
            var info = Prefab<PowerupInfoPanel>("Panels/Powerups/Powerup info");
            info.currentIcon = info.transform.Find("Icon").GetComponent<Image>();
            info.bonus = info.transform.Find("Bonus").GetComponent<TextMeshProUGUI>();

            // The tap area of each pick-up's animation prefab: a tap reaches PowerupClickable.Click.
            foreach (string name in new[] { "Plane", "Fast plane", "Gnome", "Kite", "Roe" })
                Prefab<PowerupClickable>("Animations/" + name);
        }

        /// <summary>The game's component T on a part of a placeholder prefab.</summary>
        private static T Powerup<T>(GameObject parent, string id, int displayDuration, int frequencyMin, int frequencyMax) where T : Powerup
        {
            var powerup = Child(parent, id).AddComponent<T>();
            powerup.powerupId = id;
            SetField(powerup, "displayDuration", displayDuration);
            SetField(powerup, "frequencyMin", frequencyMin);
            SetField(powerup, "frequencyMax", frequencyMax);
            return powerup;
        }

        private static void Kite(GameObject parent, string id, KitePowerupType type, float factor)
        {
            var kite = Powerup<KitePowerup>(parent, id, 15, 120, 240);
            kite.kitePowerupType = type;
            kite.bonusFactor = factor;
            kite.duration = 300; // seconds the bonus lasts
            kite.bonusDescription = type.ToString();
        }

        private static void Roe(GameObject parent, string id, RoePowerupType type, float factor)
        {
            var roe = Powerup<RoePowerup>(parent, id, 15, 120, 240);
            roe.roePowerupType = type;
            roe.bonusFactor = factor;
            roe.duration = 300;
            roe.bonusDescription = type.ToString();
        }
    }
}
