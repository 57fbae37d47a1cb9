// isb_Game, part: see Scenes.cs. Only the inspector values without which the code cannot run,
// each with a comment.
using System;
using System.Collections.Generic;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildMenuAndPanels(GameObject canvas)
        {
            // The main camera: CameraSettings, the payment animations and the pools read Camera.main.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraSettings>();

            // The top bar: its labels are filled from Player; the payment animations fly to the
            // three containers' labels (found by these paths).
            GameObject topBarObject = Child(canvas, "Top bar");
            var topBar = topBarObject.AddComponent<TopBar>();
            topBar.money = Child(Child(topBarObject, "Money container"), "Money").AddComponent<TextMeshProUGUI>();
            topBar.crystals = Child(Child(topBarObject, "Crystals container"), "Crystals").AddComponent<TextMeshProUGUI>();
            topBar.fans = Child(Child(topBarObject, "Fans container"), "Fans").AddComponent<TextMeshProUGUI>();
            topBar.prestige = Child(topBarObject, "Prestige").AddComponent<TextMeshProUGUI>();

            // The panels' holder: Menu.MapButton opens "Panels/Map" next to the menu.
            GameObject panels = Child(canvas, "Panels");
            Child(panels, "Map");

            // The menus: Menu.Start turns off the company, ranking and fans duel buttons by these
            // paths; the slide and the flag use the objects below. The menu buttons themselves
            // call Menu's public methods (`call Menu.MailboxButton`), so the lists stay empty.
            GameObject menuObject = Child(canvas, "Menu");
            var menu = menuObject.AddComponent<Menu>();
            menu.leftMenu = Child(menuObject, "Left menu");
            Child(menu.leftMenu, "Company button").AddComponent<Button>();
            menu.rightMenu = Child(menuObject, "Right menu");
            Child(menu.rightMenu, "Ranking button").AddComponent<Button>();
            Child(menu.rightMenu, "Fans duel button").AddComponent<Button>();
            menu.leftMenuHiddenButton = Child(menuObject, "Left menu hidden button");
            menu.leftMenuVisibleButton = Child(menuObject, "Left menu visible button");
            menu.rightMenuButton = Child(menuObject, "Right menu button");
            menu.rightMenuButton.SetActive(false);
            menu.leftMenuButtons = new List<Button>();
            menu.rightMenuButtons = new List<Button>();
            menu.flag = Child(menuObject, "Flag");
            menu.flag.AddComponent<Image>();

            // The money and crystal labels that pop up at the pointer (PaymentAnimation.Show) and
            // the icons that fly to the top bar, both taken from pools of these prefabs.
            var payment = new GameObject("PaymentAnimation").AddComponent<PaymentAnimation>();
            SetField(payment, "_paymentAnimationPrefab", Prefab<PaymentAnimationPooledObject>("Prefabs/Payment animation"));
            var earnings = new GameObject("EarningsAnimatorManager").AddComponent<EarningsAnimatorManager>();
            SetField(earnings, "_currencyAnimationImagePrefab", Prefab<CurrencyAnimationImage>("Prefabs/Currency animation image"));
            // One entry per currency; a step and a cap above zero, or the icon count never ends.
            SetField(earnings, "_currencyAnimDataList", new List<CurrencyAnimData>
            {
                new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Money, animationDestination = topBar.money.transform, currencyPerStep = 10, maxCurrencyImages = 10 },
                new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Crystals, animationDestination = topBar.crystals.transform, currencyPerStep = 1, maxCurrencyImages = 10 },
                new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Fans, animationDestination = topBar.fans.transform, currencyPerStep = 1, maxCurrencyImages = 10 },
            });
            // The sprites flying to the top bar: the bar, the panels and the menu it reorders.
            var topBarPayment = Child(canvas, "TopBarPaymentAnimation").AddComponent<TopBarPaymentAnimation>();
            topBarPayment.topBar = topBarObject;
            topBarPayment.panels = panels;
            topBarPayment.menu = menuObject;

            // The loading panel over the scene's start hides the rails meanwhile.
            var loading = Child(canvas, "Loading").AddComponent<Loading>();
            loading.rails = Child(canvas, "Rails");

            // The tutorial: the hand animations' container and the skip button; it locks no
            // buttons here (empty lists).
            var tutorial = Child(canvas, "Tutorial").AddComponent<Tutorial>();
            tutorial.containerForSpriteRendererAnimation = new GameObject("Tutorial animations");
            tutorial.skipButton = Child(tutorial.gameObject, "Skip");
            tutorial.skipButton.AddComponent<Button>().onClick.AddListener(tutorial.Skip); // its On Click
            tutorial.skipButton.SetActive(false);
            tutorial.disabledButtons = new List<Button>();
            tutorial.disabledButtonImages = new List<Image>();

            // The debug panel: Start hides the buttons' container and writes the API stage, Update
            // the fps; its toggles and the show/hide button are read by its methods ("Container").
            GameObject testingObject = Child(canvas, "Testing");
            var testing = testingObject.AddComponent<Testing>();
            testing.fps = Child(testingObject, "Fps").AddComponent<Text>();
            testing.apiText = Child(testingObject, "Api").AddComponent<Text>();
            testing.buttonsContainer = Child(testingObject, "Buttons");
            GameObject container = Child(testingObject, "Container");
            testing.hideShowButtonsButtons = Child(container, "Hide show buttons").AddComponent<Button>();
            testing.hideShowButtonsButtons.onClick.AddListener(testing.HideShowButtons); // its On Click
            testing.hideShowButtonsText = Child(testing.hideShowButtonsButtons.gameObject, "Text").AddComponent<Text>();
            testing.shorterTimeToggle = Child(container, "Shorter time").AddComponent<Toggle>();
            testing.singleTapToggle = Child(container, "Single tap").AddComponent<Toggle>();
            testing.dailyLoginShorterTimeToggle = Child(container, "Daily login shorter time").AddComponent<Toggle>();
            testing.serverErrorToggle = Child(container, "Server error").AddComponent<Toggle>();
            testing.serverErrorToggle.onValueChanged.AddListener(on => testing.SetServerError()); // its On Value Changed
            testing.overUIToggle = Child(container, "Over UI").AddComponent<Toggle>();

            // Managers with no inspector values that the game finds in the scene (Google Play Games
            // signs in at Start, which the cloud save and load need).
            foreach (Type type in new[] { typeof(PanelManager), typeof(Sounds), typeof(Settings), typeof(Notifications), typeof(NoInternetConnection), typeof(ApiManager), typeof(ReportProblem), typeof(TransformWorldPositionToRectTransformPosition), typeof(RoutesTracer), typeof(GooglePlayGamesController) })
                new GameObject(type.Name).AddComponent(type);
        }

        private static void BuildCombo(GameObject canvas)
        {
            // The combo of taps: its time bar and percent label.
            var combo = Child(canvas, "Combo").AddComponent<Combo>();
            SetField(combo, "timeLeft", Child(combo.gameObject, "Time left").AddComponent<Image>());
            SetField(combo, "percentText", Child(combo.gameObject, "Percent").AddComponent<TextMeshProUGUI>());
        }
    }
}
