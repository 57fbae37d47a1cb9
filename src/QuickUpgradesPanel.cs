/*
 * Builds and updates a scrollable screen of quick upgrades grouped into era containers, and
 * handles buying from it. OnPanelLoaded clones one container per era, fills its slots in order
 * from the shared upgrade list, and decides which eras are open, which one is current and which
 * are hidden. Each buy handler charges the player, refreshes its own slot and compares the era
 * with the cached value. When the era has advanced, the current container is opened and the next
 * hidden one becomes current. The container references and the cached era are shared state, so
 * they only hold while one built panel is alive.
 */
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuickUpgradesPanel : Singleton<QuickUpgradesPanel>
{

    /// <summary>
    /// Later-era containers that are built but inactive, in ascending era order.
    /// ShowHiddenEraContainer always reveals index 0, so this order decides which era appears next.
    /// </summary>
    private List<GameObject> hiddenEraContainers = new List<GameObject>();

    /// <summary>
    /// Era as of the last build or buy, compared after each purchase to detect that a new era was
    /// reached.
    /// </summary>
    private int era;

    private QuickUpgradePanelUI quickUpgradePanelUI;

    /// <summary>
    /// Container of the era currently being worked towards, or null when none is current. Its label
    /// shows the missing-upgrades message in green instead of its era name.
    /// </summary>
    private GameObject highestUnlockedLvlContainer;

    private TextMeshProUGUI highestUnlockedLvlContainerEraText;

    private void UpdateLockedEraContainer()
    {
        // This can stay null when the panel was built at the last era.
        if (highestUnlockedLvlContainer == null)
        {
            return;
        }
        EraContainerUI eraContainerUI = highestUnlockedLvlContainer.GetComponent<EraContainerUI>();
        // Opens the former current container: its colour and "Era N" label are restored and its
        // buy buttons are shown. Container i is labelled i+1, and the new GetEra() value is that
        // same number when the era advanced by one.
        eraContainerUI.era.color = SharedData.NAVY_BLUE;
        eraContainerUI.era.text = LocalizationManager.GetTextTranslation("Era") + " " + Singleton<QuickUpgrades>.Instance.GetEra();
        UpdateButtonsInEraContainer(eraContainerUI, true);
    }

    private void SetDataInQuickUpgradeDataContainer(QuickUpgradeData quickUpgradeData, QuickUpgradeUI quickUpgradeEraContainer)
    {
        quickUpgradeEraContainer.title.text = quickUpgradeData.GetTitle();
        // LINQ First throws if upgradeSprites has no entry for this upgrade type.
        quickUpgradeEraContainer.image.sprite = Singleton<QuickUpgrades>.Instance.upgradeSprites.First((UpgradeSprite item) => item.upgrade == quickUpgradeData.type).sprite;
        if (quickUpgradeData.CanBuyLevel())
        {
            // The price is captured once per render. After a buy, the handler re-renders the slot,
            // which recomputes the price for the next level.
            long price = quickUpgradeData.GetPrice();
            bool isMoneyPriceType = quickUpgradeData.payButtonType == PayButtonType.Money;

            quickUpgradeEraContainer.buyText.text = "UPGRADE\n" + DisplayedAmount.GetDisplayedAmount(price) + " " + (isMoneyPriceType ? Sprites.moneySprite : Sprites.crystalsSprite);
            // This runs again on every re-render, so old handlers are cleared first to avoid
            // several buys per click.
            quickUpgradeEraContainer.buy.onClick.RemoveAllListeners();
            quickUpgradeEraContainer.buy.onClick.AddListener(delegate
            {
                Singleton<QuickUpgrades>.Instance.BuyLevel(quickUpgradeData);
                if (Singleton<Testing>.Instance.shorterTime)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Singleton<QuickUpgrades>.Instance.BuyLevel(quickUpgradeData);
                    }
                }
                // The payment is charged once per click at the captured price, before the slot is
                // refreshed.
                Singleton<PaymentAnimation>.Instance.Show(price, isMoneyPriceType ? Sprites.moneySprite : Sprites.crystalsSprite, true, 0f);
                if (isMoneyPriceType)
                {
                    Player.SubtractMoney(price);
                }
                else
                {
                    Player.SubtractCrystals(price);
                }
                SetDataInQuickUpgradeDataContainer(quickUpgradeData, quickUpgradeEraContainer);
                int era = Singleton<QuickUpgrades>.Instance.GetEra();
                if (this.era != era)
                {
                    this.era = era;
                    // This must run before ShowHiddenEraContainer, which overwrites
                    // highestUnlockedLvlContainer with the newly revealed container.
                    UpdateLockedEraContainer();
                    if (era != QuickUpgrades.maxEra)
                    {
                        ShowHiddenEraContainer();
                    }
                }

                // This runs last so that the message lands on the container that has just become
                // current. At the last era, UpdateMissingUpgradesForNextEra returns without
                // writing anything.
                UpdateMissingUpgradesForNextEra();
            });
            quickUpgradeEraContainer.buy.GetComponent<PayButton>().SetTypeAndPrice(isMoneyPriceType ? PayButtonType.Money : PayButtonType.Crystals, price);
        }
        else
        {
            quickUpgradeEraContainer.buy.interactable = false;
            quickUpgradeEraContainer.buyText.text = LocalizationManager.GetTextTranslation("MAX");
            // Once the upgrade is at its maximum level, the button is disabled, relabelled "MAX"
            // and its PayButton component is removed.
            Destroy(quickUpgradeEraContainer.buy.GetComponent<PayButton>());
        }
        quickUpgradeEraContainer.progress.value = quickUpgradeData.GetProgress();
        // The right-end progress marker is shown only when no further level can be bought.
        quickUpgradeEraContainer.progressRightEnd.SetActive(!quickUpgradeData.CanBuyLevel());
        quickUpgradeEraContainer.progressDescription.text = quickUpgradeData.GetProgressDescription();
    }

    private void UpdateMissingUpgradesForNextEra()
    {
        if (Singleton<QuickUpgrades>.Instance.GetEra() == QuickUpgrades.maxEra)
        {
            return;
        }
        if (highestUnlockedLvlContainerEraText != null)
        {
            // The localized text has its "/1/" placeholder replaced with the number of upgrades
            // still missing to reach the next era.
            highestUnlockedLvlContainerEraText.text = LocalizationManager.GetTextTranslation("Kup jeszcze /1/ ulepszeń, aby odblokować kolejne").Replace("/1/", Singleton<QuickUpgrades>.Instance.missingUpgradesForNextEra.ToString());
        }
    }

    public Transform GetSafeTransform()
    {
        return quickUpgradePanelUI.safe.transform;
    }

    public void UpdateSumOfUpgrades()
    {
        // This does nothing until OnPanelLoaded has set quickUpgradePanelUI.
        if (quickUpgradePanelUI == null || quickUpgradePanelUI.piggybankText == null)
        {
            return;
        }
        int crystalsReward = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();
        // The piggybank button can be pressed only when the crystal reward is above zero.
        quickUpgradePanelUI.piggybank.interactable = crystalsReward > 0;
        quickUpgradePanelUI.piggybankText.text = crystalsReward + " " + Sprites.crystalsSprite;
    }

    private void OnPanelLoaded(GameObject prefab)
    {
        era = Singleton<QuickUpgrades>.Instance.GetEra();
        quickUpgradePanelUI = prefab.GetComponent<QuickUpgradePanelUI>();
        StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.QuickUpgrades, quickUpgradePanelUI.scrollRect, true, false));
        quickUpgradePanelUI.piggybank.onClick.AddListener(Singleton<PiggyBankPanel>.Instance.ShowPanel);
        UpdateSumOfUpgrades();
        int upgradeIndex = 0;
        // The list is cleared on each load so that containers from an earlier build are not
        // revealed.
        hiddenEraContainers.Clear();
        bool isLastEra = era == QuickUpgrades.maxEra;
        // Builds the ten era containers in order; the upgrade index upgradeIndex runs across all eras, so
        // each era consumes the next upgrades from the shared list.
        for (int i = 0; i < QuickUpgrades.maxEra; i++)
        {
            // isCurrentEra marks the current era (the one being worked towards); when the era is 10 no
            // container is treated as current and nothing is hidden.
            bool isCurrentEra = i == era && !isLastEra;
            // Buy buttons are hidden in the current and later eras and shown in earlier ones. For
            // example, with era 2, containers 0 and 1 are open, container 2 is current and
            // containers 3 onward are added to the hidden list.
            bool isCurrentOrLaterEra = i >= era && !isLastEra;
            int upgradesInEra = Singleton<QuickUpgrades>.Instance.UpgradesInEra(i + 1);
            // The template is chosen by how many upgrades the era holds, and its slot count drives
            // the inner loop.
            GameObject eraContainer = Object.Instantiate(quickUpgradePanelUI.GetEraContainer(upgradesInEra), quickUpgradePanelUI.eraContainersParent.transform);
            // This makes the clone active whatever the state of its template, since the templates
            // are turned off after the loop.
            eraContainer.transform.gameObject.SetActive(value: true);
            EraContainerUI eraContainerUI = eraContainer.GetComponent<EraContainerUI>();
            eraContainerUI.era.text = LocalizationManager.GetTextTranslation("Era") + " " + (i + 1);
            for (int j = 0; j < eraContainerUI.upgrades.Count; j++)
            {
                QuickUpgradeData upgradeData = Singleton<QuickUpgrades>.Instance.GetUpgradeData(upgradeIndex);
                // RawMaterialPrices and StorehouseCapacity entries get no slot on this screen;
                // they are skipped without using up a slot, so upgradeIndex can advance by more than the
                // slot count.
                while (upgradeData.type == QuickUpgradeType.RawMaterialPrices || upgradeData.type == QuickUpgradeType.StorehouseCapacity)
                {
                    upgradeIndex++;
                    upgradeData = Singleton<QuickUpgrades>.Instance.GetUpgradeData(upgradeIndex);
                }
                QuickUpgradeUI quickUpgradeEraContainer = eraContainerUI.upgrades[j];
                SetDataInQuickUpgradeDataContainer(upgradeData, quickUpgradeEraContainer);
                upgradeIndex++;
            }
            UpdateButtonsInEraContainer(eraContainerUI, !isCurrentOrLaterEra);
            if (isCurrentEra)
            {
                highestUnlockedLvlContainer = eraContainer;
                highestUnlockedLvlContainerEraText = eraContainerUI.era;
                highestUnlockedLvlContainerEraText.color = SharedData.GREEN;
                UpdateMissingUpgradesForNextEra();
            }
            else if (!isLastEra)
            {
                // Only eras after the current one are hidden. Earlier eras stay visible with their
                // buttons shown.
                if (i > era)
                {
                    eraContainer.transform.gameObject.SetActive(value: false);
                    hiddenEraContainers.Add(eraContainer);
                }
            }
        }

        // The templates are deactivated after cloning, so only the clones stay visible in the
        // container list.
        quickUpgradePanelUI.eraContainer4UpgradesPrefab.SetActive(value: false);
        quickUpgradePanelUI.eraContainer5UpgradesPrefab.SetActive(value: false);
        quickUpgradePanelUI.eraContainer6UpgradesPrefab.SetActive(value: false);
    }

    public void ShowPanel(bool show)
    {
        // OnPanelLoaded is passed in so that the era containers are built from the loaded panel
        // object.
        Singleton<PanelManager>.Instance.ShowPanel(base.transform.gameObject, "Badania", Background.Large, Panel.QuickUpgrades, show, Direction.Left, OnPanelLoaded, null, null, null, Singleton<QuickUpgrades>.Instance.KillAllAnims, false, false, false, true);
    }

    public void PulseSafe()
    {
        // Skips the pulse while the safe is already tweening, so pulses do not stack.
        if (quickUpgradePanelUI != null && !DOTween.IsTweening((object)quickUpgradePanelUI.safe.transform, false))
        {
            // The safe scales to 1.2 over 0.5 seconds, and the second yoyo loop scales it back to
            // where it started.
            quickUpgradePanelUI.safe.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
        }
    }

    private void ShowHiddenEraContainer()
    {
        if (hiddenEraContainers.Count > 0)
        {
            // The revealed container keeps the hidden buy buttons it was built with until a later
            // era advance opens it.
            highestUnlockedLvlContainer = hiddenEraContainers[0].gameObject;
            highestUnlockedLvlContainerEraText = highestUnlockedLvlContainer.GetComponent<EraContainerUI>().era;
            highestUnlockedLvlContainerEraText.color = SharedData.GREEN;
            hiddenEraContainers[0].gameObject.SetActive(value: true);
            hiddenEraContainers.RemoveAt(0);
        }
    }

    private void UpdateButtonsInEraContainer(EraContainerUI eraContainerUI, bool isInteractable)
    {
        for (int i = 0; i < eraContainerUI.upgrades.Count; i++)
        {
            // This toggles each buy button's GameObject, not its interactable flag.
            eraContainerUI.upgrades[i].buy.gameObject.SetActive(isInteractable);
        }
    }
}
