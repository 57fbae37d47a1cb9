/*
 * Drives the bonuses panel. It opens the panel through PanelManager, fills each bonus container
 * from the Bonuses list with localized text, prices and countdowns, and wires each buy button to
 * either crystals or a rewarded ad. Containers under Mask/Content are matched to bonuses by child
 * index. The content transform found while filling is kept so FocusWindowOnBonus can scroll to a
 * bonus. A separate countdown runs for the bonus-to-earnings bonus, and its pulsing button appears
 * once that bonus is off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BonusesPanel : Singleton<BonusesPanel> {
  /// <summary>
  /// Hashed once so the trigger is not looked up by string on every focus.
  /// </summary>
  private readonly int pulseAnimationId = Animator.StringToHash("Pulse");
  [SerializeField]
  private GameObject bonusToEarningsContainer;
  [SerializeField]
  private GameObject bonusToEarningsButton;
  /// <summary>
  /// Bonus indices whose time label should pulse on the next fill. AddBonusToAnimate relies on
  /// Start having created this list.
  /// </summary>
  private List<int> animateWhenRefresh;
  private Transform content;
  /// <summary>
  /// Tick length in seconds for both countdown coroutines.
  /// </summary>
  private float delay = 1f;

  private void Start() {
    // The button stays hidden while the bonus-to-earnings countdown runs. When the countdown ends,
    // the coroutine activates the button without the scale tween.
    bonusToEarningsButton.gameObject.SetActive(false);

    if (ShouldShowBonusToEarningsTimeLeft()) {
      StartCoroutine(UpdateBonusToEarningsTimeLeft());
    } else {
      ShowBonusToEarningsButton();
    }

    animateWhenRefresh = new List<int>();
  }

  public void Show(bool shouldMoveBonusToEarningsButton) {
    PanelManager panelManager = Singleton<PanelManager>.Instance;
    GameObject newPanel = gameObject;
    string panelName = "Bonusy";
    Background currentBackground = Background.Bonuses;
    Panel panel = Panel.Bonuses;
    bool enableOverlay = true;
    Direction? animationDirection = Direction.Right;
    UnityAction<GameObject> infoSetter = InformationInPanel;
    UnityAction<GameObject> backgroundSetter = null;
    // PanelManager gets InformationInPanel to fill the panel and
    // UpdateInformationInBonusesContainers to refill it once the open animation ends.
    UnityAction<GameObject> animationEnded = UpdateInformationInBonusesContainers;
    UnityAction enableTopOverlay = null;
    UnityAction hideHandler = delegate { Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Bonuses); };

    panelManager.ShowPanel(newPanel, panelName, currentBackground, panel, enableOverlay, animationDirection,
                           infoSetter, backgroundSetter, animationEnded, enableTopOverlay, hideHandler,
                           false, false, false, true);
    StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Bonuses));
  }

  private void InformationInPanel(GameObject panelObject) {
    StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.Bonuses, panelObject.transform.Find("Mask").GetComponent<ScrollRect>(), true, false));

    GameObject buyButtonObject = panelObject.transform.Find("Buy crystals button").gameObject;
    var buttonClickedEvent     = buyButtonObject.GetComponent<Button>().onClick;
    buttonClickedEvent.AddListener(ShowBuyCrystalsPanel);

    UpdateInformationInBonusesContainers(panelObject);
  }

  private static void ShowBuyCrystalsPanel() {
    Singleton<BuyingCrystalsPanel>.Instance.Show();
  }

  public void FocusWindowOnBonus(string key) {
    Show(true);

    // content is only set by UpdateInformationInBonusesContainers, so it stays null until the
    // containers have been filled at least once.
    if (content == null) {
      Debug.LogError("Content of bonuses scrollrect is null!");

      return;
    }

    int bonusIndex = Singleton<Bonuses>.Instance.GetBonusIndex(key);

    if (bonusIndex == -1) {
      Debug.LogError("There is no bonus with title " + key);

      return;
    }

    // Uses the bonus index as a child index, which holds because containers are laid out in the
    // same order as the bonuses list.
    var animator = content.GetChild(bonusIndex) as RectTransform;
    // Half the mask height, so the target scroll position puts the bonus near the middle of the
    // view. For example, with a child at y -500 and a mask 800 high, maxY is 400 and content moves
    // to 500 - 400 = 100.
    var maxY     = ((RectTransform)content.parent).rect.height / 2f;

    (content as RectTransform).DOAnchorPosY(-animator.anchoredPosition.y - maxY, 0.3f, false)
          .SetDelay(0.2f)
          .OnComplete(() => animator.GetComponent<Animator>().SetTrigger(pulseAnimationId));
  }

  public void AddBonusToAnimate(int index) {
    animateWhenRefresh.Add(index);
  }

  public bool ShouldShowBonusToEarningsTimeLeft() {
    return Singleton<Bonuses>.Instance.BonusToEarningsIsOn();
  }

  public void OnBonusToEarningsAdWasShown() {
    bonusToEarningsButton.gameObject.SetActive(false);
  }

  [System.Diagnostics.DebuggerHidden]
  public IEnumerator UpdateBonusToEarningsTimeLeft() {
    TextMeshProUGUI bonusToEarningsTimeLeftText = bonusToEarningsContainer.transform.Find("Text").GetComponent<TextMeshProUGUI>();

    while (Singleton<Bonuses>.Instance.BonusToEarningsIsOn()) {
      // Seconds are computed from a UTC finish time on each tick, so the label does not drift even
      // if frames are delayed.
      float secondsLeft = (float)(Singleton<Bonuses>.Instance.timeWhenBonusToEarningsWillFinish - DateTime.UtcNow).TotalSeconds;
      bonusToEarningsTimeLeftText.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(secondsLeft);

      yield return new WaitForSeconds(delay);
    }

    bonusToEarningsTimeLeftText.text = string.Empty;
    bonusToEarningsButton.SetActive(true);
  }

  private void UpdateInformationInBonusesContainers(GameObject panelObject) {
    List<Bonus> bonuses = Singleton<Bonuses>.Instance.bonuses;
    content = panelObject.transform.Find("Mask/Content");

    for (int x = 0; x < bonuses.Count; x++) {
      // Bonuses with this title are skipped and their containers are left untouched. The loop
      // still advances x, which keeps the child indices aligned.
      if (bonuses[x].title.Contains("fanów")) {
        continue;
      }

      GameObject bonusContainer = content.GetChild(x).gameObject;
      bonusContainer.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(bonuses[x].title);
      TextMeshProUGUI description = bonusContainer.transform.Find("Description").GetComponent<TextMeshProUGUI>();
      string descriptionText = LocalizationManager.GetTextTranslation(bonuses[x].description);
      string improvement = bonuses[x].GetDescriptionOfAddedImprovement(false);
      // A money description carries two /1/ placeholders. Only the first is replaced with the
      // improvement here, and the second is filled with the income below. For example, "Get /1/
      // for /1/" becomes "Get X for /1/". Other types replace every placeholder.
      description.text = bonuses[x].type == BonusType.Money ? ReplaceFirst(descriptionText, "/1/", improvement) : descriptionText.Replace("/1/", improvement);

      if (bonuses[x].type == BonusType.Money) {
        bonuses[x].moneyPrice = Singleton<Bonuses>.Instance.GetIncome((int)bonuses[x].feature);
        description.text      = description.text.Replace("/1/", DisplayedAmount.GetDisplayedAmount(bonuses[x].moneyPrice)) + Sprites.moneySprite;
      }

      TextMeshProUGUI timeLeftText = bonusContainer.transform.Find("State/Text").GetComponent<TextMeshProUGUI>();

      if (bonuses[x].ShouldDisplayRemainingTime()) {
        StartCoroutine(UpdateBonusTimeLeft(bonuses[x], timeLeftText));
      } else if (bonuses[x].ShouldDisplayDescriptionOfAddedImprovement()) {
        timeLeftText.text = bonuses[x].GetDescriptionOfAddedImprovement(true);
      }

      // Each queued index pulses only once, because it is removed as it is consumed.
      if (animateWhenRefresh.Contains(x)) {
        animateWhenRefresh.Remove(x);
        StartCoroutine(Singleton<PanelManager>.Instance.StartPulseNotLoopAnimation(timeLeftText.GetComponent<Animator>()));
      }

      GameObject buyButton      = bonusContainer.transform.Find("Buy").gameObject;
      int        bonusPrice     = bonuses[x].GetPrice();
      // A price of zero marks an ad-unlocked bonus. Any other price is in crystals.
      bool       isPriceCrystal = bonusPrice != 0;
      TextMeshProUGUI buyButtonText = buyButton.transform.Find("Text").GetComponent<TextMeshProUGUI>();
      buyButtonText.text = isPriceCrystal ? DisplayedAmount.GetDisplayedAmount(bonusPrice) + " " + Sprites.crystalsSprite : Sprites.advertisementSprite;

      if (bonuses[x].MaxLevel()) {
        buyButtonText.text = LocalizationManager.GetTextTranslation("MAX");
      }

      Button button = buyButton.GetComponent<Button>();
      // The panel is refilled repeatedly, so old listeners are cleared to keep them from stacking.
      // The sound listener is then added back.
      button.onClick.RemoveAllListeners();
      button.gameObject.GetComponent<ButtonSound>().AddButtonOnClickListener();
      // Copied per iteration so each closure keeps its own title. The loop variable x is shared by
      // every closure.
      string bonusTitle = bonuses[x].title;

      if (Singleton<Bonuses>.Instance.CanBuy(bonuses[x])) {
        // The ad bonus follows the ad's availability, as its AdButton does; PayButton below sets a
        // crystal bonus's button by the crystals.
        button.interactable = isPriceCrystal || Singleton<Ads>.Instance.IsAdAvailable();
        if (isPriceCrystal) {
          PayButton payButton = buyButton.GetComponent<PayButton>();

          if (payButton == null) {
            payButton = buyButton.AddComponent<PayButton>();
          }

          payButton.SetTypeAndPrice(PayButtonType.Crystals, bonusPrice);
          // Listeners run in order: pay, apply the bonus, refresh the panel, then send the
          // analytics event.
          button.onClick.AddListener(() => Player.SubtractCrystals(bonusPrice));
          // The buy action is fetched now, while x still points at this bonus.
          button.onClick.AddListener(Singleton<Bonuses>.Instance.GetUnityActionForBuyButton(bonuses[x]));
          button.onClick.AddListener(delegate { Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses); });
          button.onClick.AddListener(() => SendBuyBonusEvent(bonusTitle));
        } else {
          button.onClick.AddListener(() => Singleton<Ads>.Instance.ShowAd(() => {
            // This runs after the ad, when x has moved on. It therefore takes the first bonus
            // priced at zero instead of indexing by x.
            Singleton<Bonuses>.Instance.GetUnityActionForBuyButton(bonuses.First(value => value.GetPrice() == 0)).Invoke();
            Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
            SendBuyBonusEvent(bonusTitle);
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");
          }, false));
        }
      } else {
        button.interactable = false;
        // For an ad bonus that cannot be bought, the AdButton that tracks ad availability is
        // removed, which leaves the button disabled.
        if (!isPriceCrystal) Destroy(button.GetComponent<AdButton>());
      }
    }
  }

  private IEnumerator UpdateBonusTimeLeft(Bonus Bonus, TextMeshProUGUI Text) {
    // Starts at 1 so the loop body runs at least once.
    float secondsLeft = 1f;

    // Text compares equal to null once its container is destroyed, which ends the loop. For
    // example, with 2.5 s left the label shows 2.5, then 1.5, and then 0.5 breaks out.
    while (Text != null && secondsLeft >= 0f) {
      secondsLeft = (float) (Bonus.endDate - DateTime.UtcNow).TotalSeconds;
      Text.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(secondsLeft);

      if (secondsLeft < 1f) {
        break;
      }

      yield return new WaitForSeconds(delay);
    }

    if (Text != null) {
      Text.text = string.Empty;
    }

    // The refresh request is made whether the countdown ended or the label was destroyed.
    Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
  }

  private void ShowBonusToEarningsButton() {
    bonusToEarningsButton.SetActive(true);

    // The check keeps repeated calls from stacking a second endless yoyo scale tween on the
    // button.
    if (!DOTween.IsTweening(bonusToEarningsButton.transform)) {
      bonusToEarningsButton.transform.DOScale(new Vector3(.65f, .65f), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
  }

  private void SendBuyBonusEvent(string name) {
    AnalyticsEvents.EventsManagerMethods.OnBonusWasBought(name);
  }

  private static string ReplaceFirst(string text, string oldValue, string newValue) {
    int index = text.IndexOf(oldValue, StringComparison.Ordinal);
    // The comparison is ordinal, and the text comes back unchanged if the value is absent. For
    // example, ReplaceFirst("a/1/b/1/", "/1/", "X") gives "aXb/1/".
    return index < 0 ? text : text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
  }
}
