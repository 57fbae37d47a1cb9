/*
 * Fills in and shows one stand's build or upgrade panel. ShowBuildPanel or ShowUpgradePanel store
 * the stand and the mode in fields, then ShowPanel asks PanelManager to display the panel. Its
 * on-show callback prepares the build time, fills the panel through InformationInPanel and runs
 * tutorial steps for the first stand. Build mode shows the time, the description and a priced
 * button that starts building. Upgrade mode shows accuracy and durability bars with the next
 * level's gain, the upgrade time and price, or a disabled MAX button once no upgrade is left.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuildOrUpgradeStandPanel : MonoBehaviour
{
    /// <summary>
    /// The mode and stand are set by the two Show methods and read later by ShowPanel and its
    /// callbacks, so calling the public ShowPanel directly needs both fields set beforehand.
    /// </summary>
    private StandPanel standPanel;
    private Stand stand;

    public void ShowBuildPanel(Stand stand)
    {
        this.stand = stand;
        standPanel = StandPanel.Build;

        ShowPanel();
    }

    public void ShowUpgradePanel(Stand stand)
    {
        this.stand = stand;
        standPanel = StandPanel.Upgrade;

        ShowPanel();

        // The UpgradeButton step shown here is hidden again by the panel's close callback in
        // ShowPanel.
        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f);
    }

    public void ShowPanel()
    {
        // The first delegate runs once the panel object exists and fills it. The last delegate
        // runs on close.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Stanowisko - " + stand.standName,

            Background.Transparent, standPanel == StandPanel.Upgrade ? Panel.UpgradeStand : Panel.BuildStand, true,
            Direction.Left,
            delegate (GameObject panel)
            {
                if (standPanel == StandPanel.Build)
                    if (stand.IsFirstStand())
                        Singleton<Tutorial>.Instance.DisableButton(Singleton<PanelManager>.Instance.GetCloseButton(Panel.BuildStand), true);

                if (standPanel == StandPanel.Build)
                    stand.SetFinalBuildingTimeInSeconds();
                InformationInPanel(stand, panel);

                if (stand.IsFirstStand())
                {
                    Singleton<Tutorial>.Instance.TryToHide(TutorialStep.EnteringNick);
                    Singleton<Tutorial>.Instance.UpdateButtons(true);
                    // The coroutine runs on this MonoBehaviour, so it stops if this object is
                    // disabled or destroyed before the delay ends.
                    StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.BuildButton));
                }
            }, null, null, null,
            delegate
            {
                Singleton<Tutorial>.Instance.TryToHide(TutorialStep.UpgradeButton);
            }, false, false, false, true);
    }

    private void InformationInPanel(Stand stand, GameObject panel)
    {
        // The top level is maxLevel - 1. For example, with maxLevel 5, levels 0 to 3 can still be
        // upgraded and level 4 cannot.
        var upgradePossible = stand.level < stand.maxLevel - 1;
        int index = standPanel == StandPanel.Build ? 0 : stand.level + 1; 
        // Sprites are picked by index from all sprites loaded for this stand number. In upgrade
        // mode at level 2 with an upgrade left, index 3 shows the next level. At the top level 4
        // (maxLevel 5), the index is 5 - 1 = 4, so the current level is shown.
        panel.transform.Find("Frame/Stand").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Sprites/Stands/stand " + stand.number)[index - (upgradePossible ? 0 : 1)];
        panel.transform.Find("Content of description").GetComponent<TextMeshProUGUI>().text =
            LocalizationManager.GetTextTranslation(stand.description);

        if (standPanel == StandPanel.Build)
        {
            panel.transform.Find("Construction time").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("Czas budowy") + " " +
                DisplayedLeftTime.WithSquareBrackets(stand.finalBuildingTimeInSeconds);

            var buildingPrice = stand.buildingPrice;

            panel.transform.Find("Construct button/Pay").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("Wybuduj") + " " + DisplayedAmount.GetDisplayedAmount(buildingPrice) + " " +
                Sprites.moneySprite;

            var button = panel.transform.Find("Construct button").GetComponent<Button>();
            button.onClick.AddListener(delegate
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuildStand);
                stand.StartBuilding();
                if (stand.IsFirstStand())
                {
                    Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildButton);
                }
            });

            // The PayButton is added to the construct button and kept on the stand, set up with
            // the same building price shown in the label.
            stand.payButton = button.gameObject.AddComponent<PayButton>();
            stand.payButton.SetTypeAndPrice(PayButtonType.Money, buildingPrice);
        }
        else
        {
            // Without a worker, the worker share of the chance counts as 0%.
            var actualAccuracy = stand.worker == null ? 0 : stand.worker.characteristics.accuracy;
            var accuracyFromStand = stand.GetAccuracy();
            var accuracySum = actualAccuracy + accuracyFromStand;
            // Accuracies are percentages, so dividing by 100 turns them into slider fractions. For
            // example, stand 20 and worker 30 give 0.2 and 0.5, and with 5 added after upgrade the
            // handle sits at 0.55.
            var max = 100;

            var workerTranslation = LocalizationManager.GetTextTranslation("Pracownik");
            var standTranslation = LocalizationManager.GetTextTranslation("Stanowisko");

            panel.transform.Find("Chance for the perfect part/Explanation/Worker percent").GetComponent<TextMeshProUGUI>()
                .text = workerTranslation + " " + actualAccuracy + "%";
            panel.transform.Find("Chance for the perfect part/Explanation/Stand percent").GetComponent<TextMeshProUGUI>()
                .text = standTranslation + " " + accuracyFromStand + "%";
            panel.transform.Find("Chance for the perfect part/Explanation/Sum").GetComponent<Text>().text = "= " + accuracySum + "%";

            panel.transform.Find("Chance for the perfect part/Progressbar stand").GetComponent<Slider>().value =
                (float) accuracyFromStand / max;
            panel.transform.Find("Chance for the perfect part/Progressbar stand and worker").GetComponent<Slider>().value =
                (float) accuracySum / max;

            panel.transform.Find("Chance for the perfect part/Handle").GetComponent<Slider>().value =
                (float) (accuracySum + stand.accuracyAddedAfterUpgrade) / max;

            panel.transform.Find("Chance for the perfect part/Added percent").GetComponent<TextMeshProUGUI>().text =
                (upgradePossible ? "+" + stand.accuracyAddedAfterUpgrade + "%" : string.Empty);

            panel.transform.Find("Work station inspection/Progressbar").GetComponent<Slider>().value =
                (float) stand.durablityMin / stand.durablityMinMaximumValue;
            panel.transform.Find("Work station inspection/Progressbar/Fill Area/Fill/Span").GetComponent<TextMeshProUGUI>().text =
                stand.durablityMin.ToString();

            var handle = panel.transform.Find("Work station inspection/Handle").GetComponent<Slider>();

            if (upgradePossible)
            {
                handle.value =
                    (float) (stand.durablityMin + stand.durabilityMinAddedAfterUpgrade) / stand.durablityMinMaximumValue;
            }
            else
            {
                // At the top level, no future durability marker is shown.
                handle.gameObject.SetActive(false);
            }

            panel.transform.Find("Work station inspection/Added span").GetComponent<TextMeshProUGUI>().text =
                upgradePossible ? "+" + stand.durabilityMinAddedAfterUpgrade : string.Empty;

            // With an upgrade left, this reads the upgrade time label, then the level label with
            // level + 1, then the time for that level. At the top level only the level label and
            // number are shown.
            panel.transform.Find("Upgrade time").GetComponent<TextMeshProUGUI>().text =
                (upgradePossible ? LocalizationManager.GetTextTranslation("Czas modernizacji") + " " : string.Empty) +
                LocalizationManager.GetTextTranslation("poziom") + " " + (stand.level + 1) +
                (upgradePossible
                    ? ": " + DisplayedLeftTime.WithSquareBrackets(
                          Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(stand.level + 1))
                    : string.Empty);

            // The price is stored on the stand before the label and the PayButton below read
            // stand.upgradingPrice.
            stand.upgradingPrice = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradePrice(stand.level + 1);

            panel.transform.Find("Upgrade button/Pay").GetComponent<TextMeshProUGUI>().text = upgradePossible
                ? LocalizationManager.GetTextTranslation("Ulepsz") + " " +
                  DisplayedAmount.GetDisplayedAmount(stand.upgradingPrice) + " " + Sprites.moneySprite
                : LocalizationManager.GetTextTranslation("MAX");

            var button = panel.transform.Find("Upgrade button").GetComponent<Button>();

            if (upgradePossible)
            {
                button.onClick.AddListener(delegate
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradeStand);
                    stand.StartUpgrading();
                });

                stand.payButton = button.gameObject.AddComponent<PayButton>();
                stand.payButton.SetTypeAndPrice(PayButtonType.Money, stand.upgradingPrice);
            }
            else
            {
                // At the top level the button shows MAX, gets no click listener and cannot be
                // pressed.
                button.interactable = false;
            }
        }
    }
}
