/*
 * Shows the recruitment pop-up for the selected stand through PanelManager and fills one row per
 * worker offer with a sprite, name, training, perk, wages and an employ button. The ad button and
 * the crystal button both ask HumanResources to replace the offers. A coroutine started when the
 * panel is set up shows a countdown to HumanResources.data.timeWhenNewWorkerOffersWillAppear and
 * passes the remaining seconds to HumanResources.ReplaceWorkers. replaceWorkersAnimation is
 * assigned only inside that setup delegate, so PlayReplaceWorkersAnimation depends on it having
 * run first.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RecruitmentDepartmentPanel : Singleton<RecruitmentDepartmentPanel> {
    /// <summary>
    /// Animator of the shown panel, used by PlayReplaceWorkersAnimation; it stays null until the
    /// setup delegate of ShowPanel assigns it.
    /// </summary>
    [HideInInspector]
    public Animator replaceWorkersAnimation;

    [HideInInspector]
    public int workers = 4;

    public void ShowPanel(List<Worker> workers) {
        // The title is the selected stand name with "Stanowisko - " in front of it, except when
        // the name is "Konserwator"; the combined text is translated as one key.
        PanelManager.Instance.ShowPanel(
            gameObject,
            "Dział zatrudnienia",
            Background.PopUpWindow,
            Panel.RecruitmentDepartment,
            false,
            null,
            delegate (GameObject panel) {
                //Find all references to required panel elements and refresh them.
                panel.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(
                    (HumanResources.Instance.selectedStandName != "Konserwator" ? "Stanowisko - " : string.Empty) + HumanResources.Instance.selectedStandName);
                replaceWorkersAnimation = panel.GetComponent<Animator>();
                // The replacement and the analytics event run inside the callback passed to
                // Ads.ShowAd, so they happen only when Ads invokes that callback.
                panel.transform.Find("Replace workers advertisement").GetComponent<Button>().onClick.AddListener(delegate { Ads.Instance.ShowAd(delegate { HumanResources.Instance.ReplaceWorkersAdvertisement(); AnalyticsEvents.EventsManagerMethods.OnAdWasWatched(" Zakładka pracownicy - Odśwież pracowników dostępnych do zatrudnienia"); }, true); });
                var replaceWorkersCurrencyButton = panel.transform.Find("Replace workers currency").GetComponent<Button>();
                replaceWorkersCurrencyButton.onClick.AddListener(delegate { HumanResources.Instance.ReplaceWorkersCrystals(); });
                // The crystal button's label and its PayButton both use
                // replaceWorkersPriceInCrystals, so the price shown matches the price charged.
                var payReplaceWorkersCurrencyButton = replaceWorkersCurrencyButton.gameObject.AddComponent<PayButton>();
                payReplaceWorkersCurrencyButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.replaceWorkersPriceInCrystals + " " + Sprites.crystalsSprite;
                payReplaceWorkersCurrencyButton.SetTypeAndPrice(PayButtonType.Crystals, HumanResources.Instance.replaceWorkersPriceInCrystals);
                TextMeshProUGUI timerForRefreshing = panel.transform.Find("Employee list will be refreshed in").GetComponent<TextMeshProUGUI>();
                // The countdown coroutine runs on this singleton rather than on the panel, and it
                // ends by itself once the timer text is gone.
                StartCoroutine(UpdateNewWorkersInformation(timerForRefreshing));
                WorkerInformationInPanel(workers, panel);
                Tutorial.Instance.TryToShow(TutorialStep.SelectingWorker);
            },
            delegate (GameObject panel) {
                // Rebuilds the rows from the current offers in GetWorkersForStand instead of the
                // list passed to ShowPanel, then plays the replace animation.
                WorkerInformationInPanel(HumanResources.Instance.GetWorkersForStand(), panel);
                StartCoroutine(PlayReplaceWorkersAnimation());
            },
            null,
            null,
            delegate {
                // Hides the worker-selection tutorial step and returns to AllWorkersPanel.
                Tutorial.Instance.TryToHide(TutorialStep.SelectingWorker);
                AllWorkersPanel.Instance.ShowPanel(false);
            },
            false,
            false,
            false,
            true
        );
    }

    /// <summary>
    /// Create buttons for all workers currently available for hiring.
    /// </summary>
    private void WorkerInformationInPanel(List<Worker> workers, GameObject panel) {
        // Each child of "Workers" is one row, and its sibling index selects the worker: the third
        // child, index 2, shows workers[2]. If the list has fewer entries than there are rows, the
        // lookup throws.
        foreach (Transform workerElement in panel.transform.Find("Workers")) {
            // Declared inside the loop, so each employ listener captures its own row's index
            // rather than the last one.
            int listNumber = workerElement.GetSiblingIndex();
            workerElement.transform.Find("Image/Mask/Worker image").GetComponent<Image>().sprite = HumanResources.Instance.GetWorkerSprite(workers[listNumber]);
            GameObject information = workerElement.transform.Find("Information").gameObject;
            information.transform.Find("Worker name").GetComponent<Text>().text = workers[listNumber].name;
            information.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetTrainingInformation(workers[listNumber]);
            information.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetPerkInformation(workers[listNumber]);
            information.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetWagesInformation(workers[listNumber], true);
            Button employButton = workerElement.transform.Find("Employ").gameObject.GetComponent<Button>();
            // This method runs again on every refresh, so old listeners are cleared first to stop
            // one click from hiring several workers.
            employButton.onClick.RemoveAllListeners();
            // Hires the row's worker and then closes the recruitment panel.
            employButton.onClick.AddListener(delegate { HumanResources.Instance.EmployWorker(workers[listNumber]); PanelManager.Instance.TryToClosePanel(Panel.RecruitmentDepartment); });
            // Only workers hired with crystals get a price in the button label and a PayButton.
            if (workers[listNumber].hiredByPayingCrystals) {
                employButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =
                    LocalizationManager.GetTextTranslation("Zatrudnij") + " " + HumanResources.Instance.hiringWorkerPriceInCrystals + " " + Sprites.crystalsSprite;
                // Reuses the PayButton already on the button, since this runs again on every refresh.
                PayButton payForReplacingWorker = employButton.GetComponent<PayButton>();
                if (payForReplacingWorker == null) {
                    payForReplacingWorker = employButton.gameObject.AddComponent<PayButton>();
                }
                payForReplacingWorker.SetTypeAndPrice(PayButtonType.Crystals, HumanResources.Instance.hiringWorkerPriceInCrystals);
            } else {
                employButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Zatrudnij");
                // A row that held a crystal-paid worker in an earlier fill still has its
                // PayButton, and that PayButton is removed here.
                PayButton existingPayButton = employButton.GetComponent<PayButton>();
                if (existingPayButton != null) {
                    Destroy(existingPayButton);
                }
            }
        }
    }

    private float TimeLeftToRefreshListOfWorkers() {
        // Positive while the offers are still pending and negative once the stored time has
        // passed; for example, a time 90 s ahead gives 90.
        return (float)(HumanResources.data.timeWhenNewWorkerOffersWillAppear - System.DateTime.UtcNow).TotalSeconds;
    }

    /// <summary>
    /// Keeps the countdown to the next refresh of worker offers up to date.
    /// </summary>
    private IEnumerator UpdateNewWorkersInformation(TextMeshProUGUI timerForRefreshing) {
        // ReplaceWorkers gets the remaining seconds once, when the coroutine starts; later ticks
        // do not pass it again.
        StartCoroutine(HumanResources.Instance.ReplaceWorkers(TimeLeftToRefreshListOfWorkers()));
        string refreshText = LocalizationManager.GetTextTranslation("Lista pracowników zostanie odświeżona za:");
        // A destroyed Unity object compares equal to null, so the loop stops when the panel's text
        // is destroyed.
        while (timerForRefreshing != null) {
            timerForRefreshing.text = refreshText + " " + DisplayedLeftTime.WithoutSquareBrackets(TimeLeftToRefreshListOfWorkers());
            // The label is refreshed every updateUIFrequency seconds, not every frame.
            yield return new WaitForSeconds(HumanResources.Instance.updateUIFrequency);
        }
    }

    /// <summary>
    /// Plays replacing workers animation on the recruitment panel.
    /// </summary>
    public IEnumerator PlayReplaceWorkersAnimation() {
        //Variables.
        string animationName;
        float animationDuration;

        //Animation.
        animationName = "Replace workers";
        // The bool stays true for half a second and then resets, so the next replacement can
        // trigger the animation again.
        replaceWorkersAnimation.SetBool(animationName, true);
        animationDuration = 0.5f;
        yield return new WaitForSeconds(animationDuration);
        replaceWorkersAnimation.SetBool(animationName, false);
    }
}
