/*
 * Builds and runs the staff panel. ShowPanel hands PanelManager three callbacks: one builds the
 * panel, one refreshes it and one runs on close. The build callback wires the scroll view, the
 * help and technologies buttons and the crystal-priced training boost. InformationPanel then fills
 * one row per child of Mask/Content, where each row is either a stand or a maintenance slot. Rows
 * with a trainable worker start a coroutine that polls training status until the row object is
 * destroyed. A refresh closes and reopens the panel, and closing it saves HumanResources.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

public class AllWorkersPanel : Singleton<AllWorkersPanel>
{
    /// <summary>
    /// Polling interval for UpdateWorkerContainer. With 1, a running training countdown label
    /// changes at most once per second.
    /// </summary>
    private float updateTimeInSeconds = 1;
    /// <summary>
    /// One value serves as both the crystals deducted and the price shown on the button, so the two
    /// cannot disagree.
    /// </summary>
    private int crystalsCostForTrainingBoost = 20;

    /// <summary>
    /// Passed as the close callback, so HumanResources.Save runs after any changes made through
    /// this panel, such as added training points.
    /// </summary>
    private static void ActionAfterPanelWasClosed()
    {
        HumanResources.Save();
    }

    public void ShowPanel(bool showAnimation)
    {
        PanelManager.Instance.ShowPanel(gameObject,
            "Dział personalny",
            Background.Large,
            Panel.AllWorkers,
            showAnimation,
            Direction.Left,
            (panel) =>
            {
                // The scroll setup is a coroutine, so it is started on this component rather than
                // called directly.
                StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.AllWorkers, panel.transform.Find("Mask").GetComponent<ScrollRect>(), false, false));
                panel.transform.Find("Explanation of perks").GetComponent<Button>().onClick.AddListener(() => ExplanationOfPerksPanel.Instance.ShowPanel());
                panel.transform.Find("TechnologiesButton").GetComponent<Button>().onClick.AddListener(OpenTechnologiesPanel);

                PayButton buyTrainingPointsButton = panel.transform.Find("BuyTrainingPointsButton").GetComponent<PayButton>();
                buyTrainingPointsButton.SetTypeAndPrice(PayButtonType.Crystals, crystalsCostForTrainingBoost);
                buyTrainingPointsButton.Button.onClick.AddListener(() =>
                {
                    // Crystals are deducted first. The added points then trigger a panel refresh,
                    // so every row shows the new training counts.
                    Player.SubtractCrystals(crystalsCostForTrainingBoost);
                    AddTrainingPointsToAllWorkers();
                    AnalyticsEvents.EventsManagerMethods.OnTrainingPointsBought();
                });
                buyTrainingPointsButton.GetComponentInChildren<TextMeshProUGUI>().text = crystalsCostForTrainingBoost + " " + Sprites.crystalsSprite;
                InformationPanel(panel);
            },
            (panel) =>
            {
                // A refresh closes the panel and shows it again without animation. This reruns the
                // build callback, so every row is refilled from current data.
                PanelManager.Instance.TryToClosePanel(Panel.AllWorkers);
                ShowPanel(false);
            },
            null,
            null,
            ActionAfterPanelWasClosed,
            false,
            false,
            false,
            showAnimation);
        // Opening the staff panel hides the stand-repair tutorial hint if it is showing.
        Tutorial.Instance.TryToHide(TutorialStep.RepairOfStand);
    }

    private void OpenTechnologiesPanel()
    {
        BonusesPanel.Instance.FocusWindowOnBonus("Szybsi pracownicy - permanentnie");
    }

    /// <summary>
    /// Gives every employed worker one more training point. For example, workers holding 0, 2 and 5
    /// points end with 1, 3 and 6.
    /// </summary>
    private void AddTrainingPointsToAllWorkers()
    {
        foreach (Worker worker in HumanResources.data.employedWorkers)
        {
            worker.availableTraining++;
        }
        PanelManager.Instance.TryToRefreshPanel(Panel.AllWorkers);
    }

    private void InformationPanel(GameObject panel)
    {
        Transform content = panel.transform.Find("Mask/Content");
        foreach (Transform child in content)
        {
            // Rows map to stands by sibling order. With numberOfStands 3, children 0 to 2 are
            // stands 0 to 2, and child 3 is the maintenance row.
            int childIndex = child.GetSiblingIndex();
            bool isItMechanic = childIndex >= ProductionController.Instance.numberOfStands;
            string standName = isItMechanic ? "Konserwator" : ProductionController.Instance.stands[childIndex].standName;

            // Workers are looked up by stand name. The maintenance row uses its own key in place
            // of a stand name.
            Worker worker = HumanResources.Instance.WorkerWasEmployedOnStand(standName);

            child.Find("Title").GetComponent<TextMeshProUGUI>().text = isItMechanic ?
                I2.Loc.LocalizationManager.GetTextTranslation("Konserwator") :
                I2.Loc.LocalizationManager.GetTextTranslation("Stanowisko - " + standName);

            if (worker != null)
            {
                child.Find("No worker").gameObject.SetActive(false);

                GameObject workerEmployed = child.Find("Worker employed").gameObject;
                workerEmployed.SetActive(true);
                InformationInEmployedWorkerContainer(worker, workerEmployed);
            }
            else
            {
                Button recruitmentButton = child.Find("No worker/Employ").GetComponent<Button>();
                // The listener captures this row's standName, so recruiting from a row targets
                // that row's stand.
                recruitmentButton.onClick.AddListener(delegate { HumanResources.Instance.RecruitmentDepartment(standName); });

                if (isItMechanic)
                {
                    // The maintenance row's recruit button depends on the stand just before it. In
                    // the example above, child 3 is enabled only if stands[2] was built.
                    recruitmentButton.interactable = ProductionController.Instance.stands[childIndex - 1].WasBuilt();
                }
                else
                {
                    recruitmentButton.interactable = ProductionController.Instance.stands[childIndex].WasBuilt();
                }
            }
        }
    }

    private void InformationInEmployedWorkerContainer(Worker worker, GameObject workerEmployed)
    {
        Image image = workerEmployed.transform.Find("Image/Worker image").GetComponent<Image>();
        image.sprite = HumanResources.Instance.GetWorkerSprite(worker);

        FlashAnimation(worker, workerEmployed);

        GameObject informationGameObject = workerEmployed.transform.Find("Information").gameObject;

        informationGameObject.transform.Find("Worker name").GetComponent<Text>().text = worker.name;
        informationGameObject.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetTrainingInformation(worker);
        informationGameObject.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetPerkInformation(worker);
        informationGameObject.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = HumanResources.Instance.GetWagesInformation(worker, true);

        GameObject buttonsGameObject = workerEmployed.transform.Find("Buttons").gameObject;

        buttonsGameObject.transform.Find("Dismiss").GetComponent<Button>().onClick.AddListener(() =>
        {
            DismissPanel.Instance.ShowPanel(worker);
        });

        Button trainButton = buttonsGameObject.transform.Find("Training").GetComponent<Button>();
        // Maintenance workers lose the training button and get no status coroutine, because only
        // trainable workers need the countdown.
        if (worker.IsMaintenancePerson())
        {
            Destroy(trainButton.gameObject);
        }
        else
        {
            trainButton.onClick.AddListener(() =>
            {
                TrainingPanel.Instance.ShowPanel(worker, true);
            });
            StartCoroutine(UpdateWorkerContainer(worker, workerEmployed));
        }
    }

    private void FlashAnimation(Worker worker, GameObject workerEmployed)
    {
        // The worker's id is recorded the first time, so the flash animator is enabled only when
        // that worker's row is built for the first time. Later rebuilds skip this step.
        if (!HumanResources.data.workersForWhomFlashAnimationWasShown.Contains(worker.id))
        {
            HumanResources.data.workersForWhomFlashAnimationWasShown.Add(worker.id);
            workerEmployed.transform.Find("Image/Flash").GetComponent<Animator>().enabled = true;
        }
    }

    private IEnumerator UpdateWorkerContainer(Worker worker, GameObject workerEmployed)
    {
        TextMeshProUGUI trainingText = workerEmployed.transform.Find("Image/Training in progress").GetComponent<TextMeshProUGUI>();

        // Unity's overloaded null check makes WasClosed true once the row object is destroyed, for
        // example when the panel closes or refreshes. That ends the loop and the coroutine.
        while (!WasClosed(workerEmployed))
        {
            // The label is hidden whenever the worker is not training. The countdown text is
            // recomputed only while training.
            trainingText.gameObject.SetActive(worker.trains);
            if (worker.trains)
            {
                float trainingTimeLeft = HumanResources.Instance.GetTrainingTimeLeft(worker);
                trainingText.text = HumanResources.Instance.GetTrainingText(trainingTimeLeft);
            }

            yield return new WaitForSeconds(updateTimeInSeconds);
        }
    }

    /// <summary>
    /// Relies on Unity's equality operator, which reports a destroyed object as null.
    /// </summary>
    private bool WasClosed(GameObject panel)
    {
        return panel == null;
    }
}
