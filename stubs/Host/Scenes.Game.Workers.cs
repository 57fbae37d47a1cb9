// isb_Game, part: see Scenes.cs. The workers' office, the maintenance person and the quick
// upgrades screen. Only the inspector values without which the code cannot run, each with a
// comment; the panels' prefabs are Resources placeholders given only the content the code walks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Host
{
    public static partial class Scenes
    {
        private static void BuildWorkers(GameObject canvas)
        {
            // The workers' office: the roster, the offers, the training and the wages from the start.
            new GameObject("HumanResources").AddComponent<HumanResources>();

            // The maintenance person appears at the office and walks paths named after their two
            // ends ("Office - Stand N"), one point each; a point's name is its sorting order.
            var maintenance = new GameObject("MaintenancePerson").AddComponent<MaintenancePerson>();
            maintenance.officeTransfrom = Child(maintenance.gameObject, "Office").transform;
            maintenance.pathContainers = new List<GameObject>();
            for (int stand = 1; stand <= 5; stand++)
            {
                GameObject path = Child(maintenance.gameObject, "Office - Stand " + stand);
                Child(path, "10");
                maintenance.pathContainers.Add(path);
            }

            // "All workers" rows are matched by sibling index to the five stands, then the
            // maintenance person; its training points button is a PayButton.
            Transform allWorkers = Resources.Load<GameObject>("Panels/Human resources/All workers").transform;
            for (int stand = 1; stand <= 5; stand++) allWorkers.Find("Mask/Content/Stand " + stand);
            allWorkers.Find("Mask/Content/Maintenance person");
            Part<PayButton>(allWorkers.Find("BuyTrainingPointsButton"));
            // "Recruitment Department" has one slot per offer (RecruitmentDepartmentPanel.workers).
            Transform offers = Resources.Load<GameObject>("Panels/Human resources/Recruitment Department").transform;
            for (int slot = 1; slot <= 4; slot++) offers.Find("Workers/Worker " + slot);

            // The quick upgrades screen: the menu's button calls QuickUpgradesPanel.ShowPanel(true).
            new GameObject("QuickUpgradesPanel").AddComponent<QuickUpgradesPanel>();
            // Each quick upgrade type has its picture.
            QuickUpgrades.Instance.upgradeSprites = new List<UpgradeSprite>();
            foreach (QuickUpgradeType type in Enum.GetValues(typeof(QuickUpgradeType)))
                QuickUpgrades.Instance.upgradeSprites.Add(new UpgradeSprite { upgrade = type, sprite = Resources.Load<Sprite>("Sprites/Quick upgrades/" + type) });
            // A crystal-paid upgrade flies a crystal from the pool to the panel's safe.
            SetField(QuickUpgrades.Instance, "_currencyAnimationImagePrefab", Prefab<CurrencyAnimationImage>("Currency animation image"));
            // The panel's references: the era templates for 4, 5 and 6 upgrades, each upgrade card
            // with its buy button (a PayButton), and where the eras go.
            QuickUpgradePanelUI ui = Prefab<QuickUpgradePanelUI>("Panels/Quick upgrades/Panel container");
            ui.piggybank = ui.transform.Find("Piggybank").GetComponent<Button>();
            ui.piggybankText = ui.transform.Find("Piggybank/Text").GetComponent<TextMeshProUGUI>();
            ui.scrollRect = ui.transform.Find("Mask").GetComponent<ScrollRect>();
            ui.eraContainersParent = ui.transform.Find("Mask/Content").gameObject;
            ui.safe = ui.transform.Find("Safe").gameObject;
            ui.eraContainer4UpgradesPrefab = EraContainer(ui.transform, 4);
            ui.eraContainer5UpgradesPrefab = EraContainer(ui.transform, 5);
            ui.eraContainer6UpgradesPrefab = EraContainer(ui.transform, 6);
        }

        private static GameObject EraContainer(Transform panel, int upgrades)
        {
            GameObject era = panel.Find("Era container " + upgrades).gameObject;
            var container = Part<EraContainerUI>(era.transform);
            container.era = era.transform.Find("Era").GetComponent<TextMeshProUGUI>();
            container.upgrades = new List<QuickUpgradeUI>();
            for (int i = 1; i <= upgrades; i++)
            {
                GameObject card = era.transform.Find("Upgrade " + i).gameObject;
                var upgrade = Part<QuickUpgradeUI>(card.transform);
                upgrade.image = card.transform.Find("Image").GetComponent<Image>();
                upgrade.title = card.transform.Find("Title").GetComponent<TextMeshProUGUI>();
                upgrade.progress = card.transform.Find("Progress").GetComponent<Slider>();
                upgrade.progressRightEnd = card.transform.Find("Progress/Right end").gameObject;
                upgrade.progressDescription = card.transform.Find("Progress/Description").GetComponent<TextMeshProUGUI>();
                upgrade.buy = card.transform.Find("Buy").GetComponent<Button>();
                upgrade.buyText = card.transform.Find("Buy/Text").GetComponent<TextMeshProUGUI>();
                Part<PayButton>(upgrade.buy.transform);
                container.upgrades.Add(upgrade);
            }
            return era;
        }
    }
}
