/*
 * Shows a welcome-back panel for income earned while offline. ShowPanel stores the elapsed seconds
 * and asks PanelManager to open the panel, passing Initializer and Disposer as callbacks.
 * Initializer wires the UI, writes the elapsed time into six digit cells, starts scrambling
 * animations on those cells and fills the raw-material boxes. SetIncomeAndWorkerWages must run
 * after Initializer because it writes to the UI reference. It sets isIncomeSet, which stops the
 * scrambling, and enables the take buttons when income is positive. Take pays out and closes the
 * panel, and the x2 path shows an ad, then doubles the income.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using Assets.Scripts.Production_line;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OfflineIncomePanel : Singleton<OfflineIncomePanel> {

    private GameObject time;
    private int offlineTime;
    private ulong income;
    private ulong workersWages;
    private int hoursCount;
    private bool isIncomeSet;
    private bool areDigitsAnimated;
    private const float multiplySpeed = 1.25f;

    private OfflineIncomePanelUI offlineIncomePanel;

    private List<Button> buttonsToClose = new List<Button>();
    private float animationSpeed = 0.05f;

    private Dictionary<string, char> animatedDigits = new Dictionary<string, char>();

    /// <summary>
    /// Expects exactly six characters, written in pairs into the first, second and third slots. The
    /// labels set by SetOfflineTime decide whether a pair means hours, days or months.
    /// </summary>
    private void UpdateTimeContainer(string digits) {
        time.transform.Find("Hour 1/Text").GetComponent<TextMeshProUGUI>().text = digits[0].ToString();
        time.transform.Find("Hour 2/Text").GetComponent<TextMeshProUGUI>().text = digits[1].ToString();
        time.transform.Find("Minute 1/Text").GetComponent<TextMeshProUGUI>().text = digits[2].ToString();
        time.transform.Find("Minute 2/Text").GetComponent<TextMeshProUGUI>().text = digits[3].ToString();
        time.transform.Find("Second 1/Text").GetComponent<TextMeshProUGUI>().text = digits[4].ToString();
        time.transform.Find("Second 2/Text").GetComponent<TextMeshProUGUI>().text = digits[5].ToString();
    }

    private void OnAdButtonWasPressed() {
        Ads.Instance.ShowAd(OnTakeX2AdWasWatched, true);
    }

    private void OnAnimationsOfDigitsAreFinished() {
        if(income > 0) {
            offlineIncomePanel.take.interactable = true;
            offlineIncomePanel.takeX2.interactable = true;

            offlineIncomePanel.takeX2.gameObject.AddComponent<AdButton>();
        }
    }

    /// <summary>
    /// Takes a fractional hour count. For 2.5, full is 2, so boxes 0 and 1 are filled and box 2 is
    /// filled to 0.5. For an exact 2.0, box 2 is still shown, at 0.
    /// </summary>
    private void ShowBoxes(float numberOfBoxes) {
        int full = Mathf.FloorToInt(numberOfBoxes);

        for(int i = 0; i < full + 1; i++) {
            offlineIncomePanel.boxes[i].Show(i < full ? 1f : numberOfBoxes - full);
        }
    }

    /// <summary>
    /// Index 0 is not touched here, so One draws nothing extra and Two fills only box 1.
    /// </summary>
    private void ShowFullBoxes(RawMaterialBoxes boxes) {
        switch(boxes) {
            case RawMaterialBoxes.One:
                break;
            case RawMaterialBoxes.Two:
                offlineIncomePanel.boxes[1].Show(1f);
                break;
            case RawMaterialBoxes.All:
                ShowAllBoxes();
                break;
            default:
                break;
        }
    }

    private void UpdateBoxes() {
        // Once the offline time reaches the raw-material cap, the stored box state is shown
        // instead of the hour-based fill.
        if(offlineTime >= RawMaterials.Instance.GetMaxOfflineTime()) {
            ShowFullBoxes(RawMaterials.Instance.GetState());
        } else {
            ShowBoxes(offlineTime / (float)3600f);
        }
    }

    private void ShowAllBoxes() {
        for(int i = 0; i < offlineIncomePanel.boxes.Count; i++) {
            offlineIncomePanel.boxes[i].Show(1f);
        }
    }

    public void ShowPanel(int offlineTime) {
        this.offlineTime = offlineTime;

        PanelManager.Instance.ShowPanel(
            gameObject, "Witaj ponownie!", Background.Common, Panel.OfflineIncome, false, null, Initializer, null, null, null, Disposer, false, false, false, true);

        // The close button stays hidden so the player must pick a take button. OnNoIncome
        // re-enables it when there is nothing to take.
        var button = PanelManager.Instance.GetCloseButton(Panel.OfflineIncome);
        button.gameObject.SetActive(false);
        buttonsToClose.Add(button);
    }

    /// <summary>
    /// Runs when PanelManager disposes the panel and broadcasts that the panel is gone.
    /// </summary>
    private static void Disposer() {
        EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown");
    }

    private void Initializer(GameObject panelInstance) {
        offlineIncomePanel = panelInstance.GetComponent<OfflineIncomePanelUI>();
        SetOfflineTime(panelInstance);
        UpdateButtons();
        UpdateBoxes();
    }

    private void UpdateButtons() {
        offlineIncomePanel.take.onClick.AddListener(Take);
        // Both buttons stay disabled until SetIncomeAndWorkerWages supplies a positive income.
        offlineIncomePanel.take.interactable = false;
        offlineIncomePanel.takeX2.onClick.AddListener(OnAdButtonWasPressed);
        offlineIncomePanel.takeX2.interactable = false;
    }

    private void SetOfflineTime(GameObject panel) {
        System.TimeSpan t = System.TimeSpan.FromSeconds(offlineTime);

        time = offlineIncomePanel.time;

        // Under 100 hours, days are folded into hours. For example, 90000 s is 1 day and 1 hour,
        // which gives "250000".
        if(t.TotalHours < 100) {
            string hours = System.Convert.ToInt32(t.Hours + (24 * t.Days)).ToString("D2");
            string minutes = t.Minutes.ToString("D2");
            string seconds = t.Seconds.ToString("D2");
            UpdateTimeContainer(hours + minutes + seconds);
        } else if(t.TotalDays < 100) {
            string hours = t.Days.ToString("D2");
            string minutes = t.Hours.ToString("D2");
            string seconds = t.Minutes.ToString("D2");
            UpdateTimeContainer(hours + minutes + seconds);

            time.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "D";
            time.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "H";
            time.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "M";
        } else {
            int monthCount = 0;
            var days = 30;
            // Strips 30-day blocks while more than 30 days remain. For 150 days this counts 4
            // months and leaves exactly 30 days, giving "043000".
            for(; t.TotalDays > days; t = t.Subtract(new System.TimeSpan(days * 24, 0, 0))) {
                ++monthCount;
            }

            if(monthCount < 100) {
                string menonth = monthCount.ToString("D2");
                string hours = t.Days.ToString("D2");
                string minutes = t.Hours.ToString("D2");
                UpdateTimeContainer(menonth + hours + minutes);

                time.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "M";
                time.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "D";
                time.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "H";
            } else {
                // At 100 or more months the time display is hidden, but the loop below still
                // starts animations on its children.
                offlineIncomePanel.time.SetActive(false);
            }
        }

        float animationTime = 0.25f;

        // Children that carry their own TextMeshProUGUI are the captions and are skipped. Digit
        // cells get staggered durations of 0.25 s, 0.5 s and so on.
        foreach(Transform child in time.transform) {
            var bookmarkVal = child.GetComponent<TextMeshProUGUI>();
            if(bookmarkVal == null) {
                StartCoroutine(AnimateDigit(child.transform.Find("Text").GetComponent<TextMeshProUGUI>(), animationTime, true));
                animationTime += 0.25f;
            }
        }
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator AnimateDigit(TextMeshProUGUI digitText, float time, bool repeat) {
        string prevVal = digitText.text;
        float timeCounter = time;

        // Runs until income arrives or the duration is used up. Each pass takes animationSpeed off
        // the counter, so 0.25 gives five 0.05 s steps. The original digit is restored afterwards.
        while(!isIncomeSet && (timeCounter > 0.0f || !repeat && animatedDigits.Count == 0)) {
            string valInString = digitText.text;
            int length = 0;
            // Draws random digits until one differs from the current text, with at most six draws.
            do {
                digitText.text = Random.Range(0, 10).ToString();
                length++;

            } while(valInString == digitText.text && length <= 5);
            timeCounter -= animationSpeed;

            if(!repeat && !areDigitsAnimated && timeCounter <= 0) {
                areDigitsAnimated = true;
            }

            yield return new WaitForSeconds(animationSpeed);
        }

        digitText.text = prevVal;
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator OnNoIncome(float time) {
        yield return new WaitForSeconds(time);

        isIncomeSet = true;

        offlineIncomePanel.take.gameObject.SetActive(false);
        offlineIncomePanel.takeX2.gameObject.SetActive(false);

        foreach(var buttonObj in buttonsToClose) {
            buttonObj.gameObject.SetActive(true);
        }
    }

    public void SetIncomeAndWorkerWages(ulong income, ulong workerWages) {
        // Since income is unsigned, this only catches zero.
        if(income <= 0) {
            income = 0;
            workerWages = 0;
            StartCoroutine(OnNoIncome(1.0f));
        }
        this.income = income;
        this.workersWages = workerWages;
        offlineIncomePanel.money.text = DisplayedAmount.GetDisplayedAmount(income) + " " + Sprites.moneySprite;
        // Setting this ends every running AnimateDigit loop at its next check.
        isIncomeSet = true;
        OnAnimationsOfDigitsAreFinished();
    }

    private void Take() {
        Player.AddMoney(income, 0f);
        PanelManager.Instance.TryToClosePanel(Panel.OfflineIncome);
        // The amount is cast to long for the earn animation, which starts from the current pointer
        // position.
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation((long)income, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        Singleton<OfflineIncomeManager>.Instance.OnIncomePanelWasClosed();
    }

    private void OnTakeX2AdWasWatched() {
        // The doubled value is what Take later pays, so the player still presses Take after
        // watching the ad.
        income *= 2;
        StartCoroutine(TakeX2Animation());
        AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Offline income - Odbierz x2");
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator TakeX2Animation() {
        // The x2 button is hidden so the doubling cannot be repeated.
        offlineIncomePanel.takeX2.gameObject.SetActive(false);

        float scale = multiplySpeed;
        float duration = 0.5f;
        // Scales the amount to 1.25 over 0.5 s, and the yoyo loop brings it back over another 0.5
        // s. The text is swapped at the peak of the scaling.
        offlineIncomePanel.money.transform.DOScale(new Vector3(scale, scale), duration).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);

        offlineIncomePanel.money.text = DisplayedAmount.GetDisplayedAmount(income) + " " + Sprites.moneySprite;
    }
}
