/*
 * Shows the piggy bank panel through the panel manager. When the in-app purchase completes, it
 * grants the crystal reward from QuickUpgrades, animates it and resets the collected piggy bank
 * crystals. It then closes the panel and refreshes the quick upgrades total.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using AnalyticsEvents;

public class PiggyBankPanel : Singleton<PiggyBankPanel>
{
  public void ShowPanel() =>
    Singleton<PanelManager>.Instance.ShowPanel(
      gameObject,
      string.Empty,
      Background.SmallMoreRectangular,
      Panel.PiggyBank,
      true,
      Direction.Right,
      new UnityEngine.Events.UnityAction<GameObject>(show),
      null,
      null,
      null,
      null,
      false,
      false,
      false,
      true
    );

  private void show(GameObject panel)
  {
    PiggyBankPanelUI panelUI = panel.GetComponent<PiggyBankPanelUI>();

    // The label shows the reward at the time the panel opens, and GetPiggyBankCrystals reads it
    // again when the purchase completes.
    int amount = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();

    panelUI.amountOfCrystals.text = amount + " " + Sprites.crystalsSprite;

    panelUI.buy.GetComponent<UnityEngine.UI.Button>().interactable = Singleton<BuyingCrystalsPanel>.Instance.IsInitialized();
    panelUI.buy.onPurchaseComplete.AddListener(GetPiggyBankCrystals);
  }

  private void GetPiggyBankCrystals(Product product)
  {
    int amount = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();
    Player.AddCrystals(amount, SourceOfCrystalEarnings.Bought);

    Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(
      amount,
      (Vector2)PositionsConverter.GetMousePosition(),
      CurrencyAnimType.Crystals,
      CanvasType.AboveUI
    );

    // The reset runs after the local amount has been read and granted, and that same amount feeds
    // the analytics event below.
    Singleton<QuickUpgrades>.Instance.ResetPiggyBankCollectedCrystals();

    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PiggyBank);
    Singleton<QuickUpgradesPanel>.Instance.UpdateSumOfUpgrades();

    EventsManagerMethods.OnPiggyBankCrystalsWereBought(amount);
  }
}
