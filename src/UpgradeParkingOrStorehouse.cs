/*
 * Fills and opens one shared upgrade panel for either the parking or the storehouse, chosen by the
 * upgradeBuildingType field that the two public entry methods set before calling ShowPanel.
 * ShowPanel hands the panel to PanelManager, and once it is shown OnPanelShown fills its widgets
 * from the Parking or Storehouse singleton and then offers the upgrade-button tutorial step. The
 * filled panel shows the next-level picture, a progress bar, the upgrade time and price. It also
 * wires the upgrade button to close the panel and start the upgrade, or disables the button at the
 * top level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class UpgradeParkingOrStorehouse : MonoBehaviour {

    /// <summary>
    /// Shared by every method below. ShowPanel and its later callbacks read whatever value was last
    /// set, so it must be assigned before ShowPanel runs.
    /// </summary>
    private UpgradeBuildingType upgradeBuildingType;

	public void ShowUpgradeParkingPanel()
    {
        upgradeBuildingType = UpgradeBuildingType.Parking;
        ShowPanel();
    }

    public void ShowUpgradeStorehousePanel()
    {
        upgradeBuildingType = UpgradeBuildingType.Storehouse;
        ShowPanel();
    }

    /// <summary>
    /// The same field picks the title, the panel id and the content, so calling this directly
    /// reuses the last chosen building.
    /// </summary>
    public void ShowPanel()
    {
        // Closing the panel hides the upgrade-button tutorial step when the player moves on.
        PanelManager.Instance.ShowPanel(gameObject,
                                        (upgradeBuildingType == UpgradeBuildingType.Parking) ? "Parking" : "Magazyn",
                                        Background.Fourth,
                                        (upgradeBuildingType == UpgradeBuildingType.Parking) ? Panel.UpgradeParking : Panel.UpgradeStorehouse,
                                        hasSlideAnimation: true,
                                        Direction.Left,
                                        OnPanelShown,
                                        onClosePanelAction: () => Tutorial.Instance.TryToHide(TutorialStep.UpgradeButton));
    }

    /// <summary>
    /// Callback passed to PanelManager. The panel is filled before the tutorial step is offered, so
    /// the tutorial appears over a filled panel.
    /// </summary>
    private void OnPanelShown(GameObject panel)
    {
        InformationInPanel(panel);
        Tutorial.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f);
    }

    private void InformationInPanel(GameObject panel)
    {
        if (upgradeBuildingType == UpgradeBuildingType.Parking)
        {
            // Upgrading is allowed only below maxLevel - 1. With maxLevel 5, levels 0 to 3 can
            // upgrade and level 4 counts as max.
            bool isLevelLowerThanMax = Parking.Instance.level < Parking.Instance.maxLevel - 1;

            panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Parking.Instance.GetNextUpgradeMiniature();
            panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Są tu parkowane wszystkie wyprodukowane pojazdy, które zjechały z twojej linii produkcyjnej.");

            // While upgradable, the bar spans the current era's capacity band from
            // GetMaxCapacityInProgressbar. At max it spans 0 to the current spot count, so the bar
            // reads full. Example: thresholds [10, 20, 40] and 15 spots give min 10, max 20,
            // current 5 and delta 10, so the fill is 0.5.
            int maxParkingSpotsInProgressbar = (isLevelLowerThanMax) ? GetMaxCapacityInProgressbar(false) : Parking.Instance.parkingSpotsNumber;
            int minParkingSpotsInProgressbar = (isLevelLowerThanMax) ? GetMaxCapacityInProgressbar(true) : 0;
            int currentParkingSpots = Parking.Instance.parkingSpotsNumber - minParkingSpotsInProgressbar;
            int parkingDeltaInProgressbar = maxParkingSpotsInProgressbar - minParkingSpotsInProgressbar;

            panel.transform.Find("Progressbar").GetComponent<Slider>().value = (float)currentParkingSpots / parkingDeltaInProgressbar;
            Slider currentParkingSpotsPreview = panel.transform.Find("Handle").GetComponent<Slider>();
            // The handle previews the capacity after the upgrade. In the example above, with 2
            // spots added per upgrade, it sits at (5 + 2) / 10 = 0.7. At max there is nothing to
            // preview, so it is hidden.
            if (isLevelLowerThanMax)
                currentParkingSpotsPreview.value = (float)(currentParkingSpots + Parking.Instance.spotsAddedAfterEachUpgrade) / parkingDeltaInProgressbar;
            else
                currentParkingSpotsPreview.gameObject.SetActive(false);

            panel.transform.Find("Progressbar/Fill Area/Fill/Current parking capacity").GetComponent<TextMeshProUGUI>().text = Parking.Instance.parkingSpotsNumber.ToString();
            panel.transform.Find("Added parking capacity").GetComponent<TextMeshProUGUI>().text = (isLevelLowerThanMax) ? "+" + Parking.Instance.spotsAddedAfterEachUpgrade.ToString() : string.Empty;

            // Builds "level N" with N = level + 1. When upgradable, it is prefixed by the
            // upgrade-time label and followed by the bracketed time for that next level.
            panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text =
            (((isLevelLowerThanMax) ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) +
            LocalizationManager.GetTextTranslation("poziom") + " " + (Parking.Instance.level + 1)) +
            ((isLevelLowerThanMax) ? ": " + DisplayedLeftTime.WithSquareBrackets(UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(Parking.Instance.level + 1, UpgradeBuildingType.Parking)) : string.Empty);

            // The price for the next level is written onto the singleton, and the same value is
            // given to the PayButton below.
            Parking.Instance.upgradingPrice = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(Parking.Instance.level + 1);

            panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text = isLevelLowerThanMax ? LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Parking.Instance.upgradingPrice) + " " + Sprites.moneySprite : LocalizationManager.GetTermTranslation("MAX");
            Button upgradeButtonButton = panel.transform.Find("Upgrade button").GetComponent<Button>();
            // The listener closes this panel and then starts the upgrade. At max the button stays
            // visible but cannot be clicked.
            if (isLevelLowerThanMax)
            {
                upgradeButtonButton.onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeParking);
                    Parking.Instance.StartUpgrading();
                });
                upgradeButtonButton.gameObject.AddComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, Parking.Instance.upgradingPrice);
            }
            else
                upgradeButtonButton.interactable = false;
        }
        else
        {
            bool isLevelLowerThanMax = Storehouse.Instance.level < Storehouse.Instance.maxLevel - 1;

            // Shows the next level's sprite when upgradable and the current level's sprite at max,
            // because 1 is subtracted back only in that case.
            panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Storehouse.Instance.appearance.GetStorehouseSprite(Storehouse.Instance.level + 1 - (isLevelLowerThanMax ? 0 : 1));

            panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Składowane są tu wszystkie surowce, które będą potrzebne do produkcji podzespołów pojazdu.");

            int maxStoreCapacityInProgressbar = (isLevelLowerThanMax) ? GetMaxCapacityInProgressbar(false) : Storehouse.Instance.capacity;
            int minStoreCapacityInProgressbar = (isLevelLowerThanMax) ? GetMaxCapacityInProgressbar(true) : 0;
            int currentStoreCapacity = Storehouse.Instance.capacity - minStoreCapacityInProgressbar;
            int capacityDeltaInProgressbar = maxStoreCapacityInProgressbar - minStoreCapacityInProgressbar;
            float storeWorkTime = Singleton<Subassemblies>.Instance.GetTimeOfPreparingRawMaterial();
            // The storehouse bar shows the raw material preparation time from Subassemblies
            // divided by 5, and its label shows that time in seconds.
            panel.transform.Find("Progressbar").GetComponent<Slider>().value = storeWorkTime / 5f;
            panel.transform.Find("Progressbar/Fill Area/Fill/Current storehouse work time").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.Get(storeWorkTime) + "s";

            panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text =
            (((isLevelLowerThanMax) ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) +
            LocalizationManager.GetTextTranslation("poziom") + " " + (Storehouse.Instance.level + 1)) +
            ((isLevelLowerThanMax) ? ": " + DisplayedLeftTime.WithSquareBrackets(UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradeTime(Storehouse.Instance.level + 1, UpgradeBuildingType.Storehouse)) : string.Empty);

            // Same pricing as the parking: the next level's price is stored on the Storehouse
            // singleton and passed to the PayButton.
            Storehouse.Instance.upgradingPrice = UpgradeTimeAndPrice.Instance.GetParkingAndStorehouseUpgradePrice(Storehouse.Instance.level + 1);

            panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text = isLevelLowerThanMax ? LocalizationManager.GetTextTranslation("Ulepsz") + " " + DisplayedAmount.GetDisplayedAmount(Storehouse.Instance.upgradingPrice) + " " + Sprites.moneySprite : LocalizationManager.GetTextTranslation("MAX");
            Button upgradeButtonButton = panel.transform.Find("Upgrade button").GetComponent<Button>();
            if (isLevelLowerThanMax)
            {
                upgradeButtonButton.onClick.AddListener(() =>
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStorehouse);
                    Storehouse.Instance.StartUpgrading();
                });
                upgradeButtonButton.gameObject.AddComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, Storehouse.Instance.upgradingPrice);
            }
            else
                upgradeButtonButton.interactable = false;
        }
    }

    /// <summary>
    /// Walks the building's maxCapacitiesOnEraChange thresholds until it reaches the first one
    /// above the current value. That entry is the era's upper bound, and with previousEra the entry
    /// before it is the lower bound. Example: thresholds [10, 20, 40] and a capacity of 20 stop at
    /// index 2, returning 40, or 20 for previousEra.
    /// </summary>
    private int GetMaxCapacityInProgressbar(bool previousEra)
    {
        int era = 0;
        if (upgradeBuildingType == UpgradeBuildingType.Storehouse)
        {
            // A value equal to a threshold already belongs to the next era, because the comparison
            // is >=.
            while (Storehouse.Instance.capacity >= Storehouse.Instance.maxCapacitiesOnEraChange[era])
                era++;
            return Storehouse.Instance.maxCapacitiesOnEraChange[era - (previousEra ? 1 : 0)];
        }

        while (Parking.Instance.parkingSpotsNumber >= Parking.Instance.maxCapacitiesOnEraChange[era])
            era++;
        return Parking.Instance.maxCapacitiesOnEraChange[era - (previousEra ? 1 : 0)];
    }
}
