/*
 * Builds the tasks panel through PanelManager and fills it with one of three layouts chosen from
 * the shared Tasks state: tasks to pick from, the running task, or a wait for new tasks. Show
 * works out the remaining wait and starts a coroutine that unlocks new tasks when it ends. It then
 * gives PanelManager two callbacks: one builds the layout, the other closes the panel and calls
 * Show(false) again. Each layout fills its text from the Tasks singleton, and two of them start a
 * coroutine that rewrites a label every animatorTime seconds while the state stays the same.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Assets.Scripts.Production_line.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class TasksPanel : Singleton<TasksPanel>
{
    /// <summary>
    /// Animator on the "Tasks" child of the selection layout. It is assigned only in
    /// InstantiateSelectTaskPanel, so PlayReplaceTasksAnimation depends on that layout having been
    /// built first.
    /// </summary>
    private Animator animator;
    /// <summary>
    /// Read on every access, so loops and callbacks see state changes that Tasks makes after the
    /// panel opened.
    /// </summary>
    private TasksState state => Singleton<Tasks>.Instance.state;
    /// <summary>
    /// Refresh interval in seconds for the progress and countdown labels, not the length of an
    /// animation clip.
    /// </summary>
    private float animatorTime = 1f;
    public void Show(bool menager)
    {
        // With the testing flag on, the cooldown is set to 0.003 hours, which is 10.8 seconds, on
        // the Tasks singleton itself.
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            Singleton<Tasks>.Instance.timeForNewTasksToBeAvailableInHours = 0.003f;
        }

        // Seconds until new tasks unlock. An unlock time in the past gives a negative value, which
        // is clamped to zero so the coroutine checks at once. For example, an unlock 90 s away
        // gives 90.
        float time = (float)(Singleton<Tasks>.Instance.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds;
        // Started on every call, including the reopen from the close callback, so more than one of
        // these coroutines can be running at once.
        StartCoroutine(CheckIfWaitingTimeWasFinished(time <= 0f ? 0f : time));

        // Defaults to the selection layout. The close callback captures this value, so it must
        // match the layout that the state picks below.
        Panel panel = Panel.SelectTask;

        if (state == TasksState.Selected)
        {
            panel = Panel.TaskSelected;
        }
        else if (state == TasksState.WaitingForNewTask)
        {
            panel = Panel.WaitingForNewTask;
        }


        // The waiting background is used only in the waiting state. The first delegate builds the
        // contents once the panel instance exists. The second closes this panel and calls
        // Show(false), which reopens it with the current state.
        PanelManager.Instance.ShowPanel(gameObject, "Zadania", state == TasksState.WaitingForNewTask ? Background.Waiting : Background.Default, panel, menager, Direction.Right,
            delegate (GameObject instance) {
                // State is read again when PanelManager runs this callback, not when panel was
                // chosen. Any state other than NotSelected or Selected gets the waiting layout.
                if (state == TasksState.NotSelected)
                {
                    InstantiateSelectTaskPanel(instance);
                }
                else if (state == TasksState.Selected)
                {
                    InstantiateTaskSelectedPanel(instance);
                }
                else
                {
                    InstantiateWaitingForNewTaskPanel(instance);
                }
            },
            delegate (GameObject instance) {
                Singleton<PanelManager>.Instance.TryToClosePanel(panel);
                Show(false);
            },
            null, null, null, false, false, false, menager);
    }

    private void InstantiateSelectTaskPanel(GameObject panel)
    {
        // Tasks is notified before the loop reads tasksToSelectFrom. The loop assumes that list
        // has at least numberOfTasksToSelectFrom entries and that the "Tasks" child has the same
        // number of prebuilt slots, matched by index.
        Singleton<Tasks>.Instance.OnInstantiateSelectTaskPanel();

        GameObject template = panel.transform.Find("Tasks").gameObject;
        animator = template.GetComponent<Animator>();

        for (int i = 0; i < Singleton<Tasks>.Instance.numberOfTasksToSelectFrom; i++)
        {
            Task task = Singleton<Tasks>.Instance.tasksToSelectFrom[i];
            GameObject instance = template.transform.GetChild(i).gameObject;

            InformationInTaskContainer(task, instance);

            // task is a new local on each pass, so each Accept button accepts its own task and not
            // the last one.
            instance.transform.Find("Accept").GetComponent<Button>().onClick.AddListener(delegate { Singleton<Tasks>.Instance.AcceptTask(task); });
        }

        // Tasks are replaced and the ad is logged only inside the callback passed to ShowAd.
        panel.transform.Find("Change tasks").GetComponent<Button>().onClick.AddListener(delegate { Singleton<Ads>.Instance.ShowAd(delegate { Singleton<Tasks>.Instance.ChangeTasks(); AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka produkcja - Zmień zadanie"); }, true); });
    }

    private void InstantiateTaskSelectedPanel(GameObject panel)
    {
        GameObject taskContainer = panel.transform.Find("Task container").gameObject;
        InformationInTaskContainer(Singleton<Tasks>.Instance.selectedTask, taskContainer);

        TextMeshProUGUI progressText = panel.transform.Find("Progress").GetComponent<TextMeshProUGUI>();
        // Runs until the state leaves Selected, refreshing the label once per animatorTime.
        StartCoroutine(UpdateTaskProgress(progressText));

        // Cancelling reports the selected task as not completed with a zero delay. The coroutine
        // runs on this panel's MonoBehaviour.
        panel.transform.Find("Cancel the task").GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(Singleton<Tasks>.Instance.TaskWasNotCompleted(0f, Singleton<Tasks>.Instance.selectedTask)); });
    }

    private void InstantiateWaitingForNewTaskPanel(GameObject panel)
    {
        TextMeshProUGUI leftTime = panel.transform.Find("Left time").GetComponent<TextMeshProUGUI>();
        StartCoroutine(UpdateTimeWhenNewTaskWillBeAvailable(leftTime));

        Button button = panel.transform.Find("Skip").GetComponent<Button>();
        button.onClick.AddListener(delegate
        {
            // Unlocks new tasks with true, the same flag a finished real wait passes, and only
            // then subtracts the crystal price.
            SkipTasksCooldown();
            Player.SubtractCrystals(Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting);
        });

        button.gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation("Pomiń") + " " + Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting.ToString() + " " + Sprites.crystalsSprite;

        // A PayButton is added each time this layout is built and is given the crystal price.
        PayButton script = button.gameObject.AddComponent<PayButton>();
        script.SetTypeAndPrice(PayButtonType.Crystals, Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting);
    }

    /// <summary>
    /// Fills one task card: it picks the icon, verb and note by task type, then writes one count
    /// line and one reward line.
    /// </summary>
    private void InformationInTaskContainer(Task task, GameObject taskContainer)
    {
        Image image = taskContainer.transform.Find("Image/Car image").GetComponent<Image>();
        string taskType = string.Empty;
        string additionalNote = string.Empty;

        // Car tasks keep the car image and show the car name. The other types hide it and enable
        // their own image. A type outside these four leaves both the verb and the note empty.
        if (task.type == TaskType.ProduceCars)
        {
            image.sprite = Singleton<Production>.Instance.GetCarSprite(task.carId);
            taskType = I2.Loc.LocalizationManager.GetTextTranslation("Wyprodukuj");
            additionalNote = task.carName;
        }
        else if (task.type == TaskType.TrainWorkers)
        {
            image.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Worker image").gameObject.SetActive(true);
            taskType = I2.Loc.LocalizationManager.GetTextTranslation("Szkól");
            additionalNote = I2.Loc.LocalizationManager.GetTextTranslation("razy pracowników");
        }
        else if (task.type == TaskType.UpgradeBuildings)
        {
            image.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Building image").gameObject.SetActive(true);
            taskType = I2.Loc.LocalizationManager.GetTextTranslation("Ulepsz");
            additionalNote = I2.Loc.LocalizationManager.GetTextTranslation("budynków");
        }
        else if (task.type == TaskType.Tap)
        {
            image.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Tap image").gameObject.SetActive(true);
            taskType = I2.Loc.LocalizationManager.GetTextTranslation("Wykonaj");
            additionalNote = I2.Loc.LocalizationManager.GetTextTranslation("tapnięć");
        }

        // The four target counts are summed into one number. For example, 0 cars, 5 workers, 0
        // buildings and 0 taps show 5.
        taskContainer.transform.Find("Information/Task").GetComponent<TextMeshProUGUI>().text = taskType + " <b>" + (task.numberOfCarsToBuild + task.numberOfWorkersToTrain + task.numberOfBuildingsToUpgrade + task.numberOfRequiredTaps).ToString() + "</b> " + additionalNote + "\n" + I2.Loc.LocalizationManager.GetTextTranslation("Czas:") + " " + DisplayedLeftTime.WithSquareBrackets(task.time);

        // The crystal reward appears only when it is above zero, while the money reward is always
        // shown.
        taskContainer.transform.Find("Information/Prices amount").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(task.priceMoney) + Sprites.moneySprite + " " + (task.priceCrystals > 0 ? DisplayedAmount.GetDisplayedAmount(task.priceCrystals) + Sprites.crystalsSprite : string.Empty);
    }

    private IEnumerator CheckIfWaitingTimeWasFinished(float time)
    {
        // final is true only when this coroutine actually waited. A time of zero, meaning the
        // unlock was already due on Show, passes false to NewTasksAreAvailable.
        bool final = false;

        if (time > 0f)
        {
            final = true;
            yield return new WaitForSeconds(time);
        }

        // Checked after the wait because a skip or another change may have moved the state.
        // Nothing happens unless the panel is still waiting.
        if (state == TasksState.WaitingForNewTask)
        {
            Singleton<Tasks>.Instance.NewTasksAreAvailable(final);
        }
    }

    private IEnumerator UpdateTaskProgress(TextMeshProUGUI text)
    {
        while (state == TasksState.Selected)
        {
            string type = string.Empty;

            if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.ProduceCars)
            {
                type = I2.Loc.LocalizationManager.GetTextTranslation("Wyprodukowano:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.TrainWorkers)
            {
                type = I2.Loc.LocalizationManager.GetTextTranslation("Wyszkolono:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.UpgradeBuildings)
            {
                type = I2.Loc.LocalizationManager.GetTextTranslation("Ulepszono:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.Tap)
            {
                type = I2.Loc.LocalizationManager.GetTextTranslation("Wykonano:");
            }

            // Seconds until the task's finish time. This goes negative once that time has passed.
            float leftTime = (float)(Singleton<Tasks>.Instance.selectedTask.FinishTime() - Player.DateTimeUtcNow()).TotalSeconds;
            // Shows the sum of four Tasks counters against the sum of the task's four targets, for
            // example 3 / 10, followed by the remaining time.
            text.text = "<b>" + I2.Loc.LocalizationManager.GetTextTranslation("Progres:") + "</b>" + "\n" + type + " <b>" + (Singleton<Tasks>.Instance.numberOfCarsBuilt + Singleton<Tasks>.Instance.numberOfWorkersToTrain + Singleton<Tasks>.Instance.numberOfBuildingsToUpgrade + Singleton<Tasks>.Instance.numberOfTaps).ToString() + "</b>" + " / " + (Singleton<Tasks>.Instance.selectedTask.numberOfCarsToBuild + Singleton<Tasks>.Instance.selectedTask.numberOfWorkersToTrain + Singleton<Tasks>.Instance.selectedTask.numberOfBuildingsToUpgrade + Singleton<Tasks>.Instance.selectedTask.numberOfRequiredTaps).ToString() + "\n" + I2.Loc.LocalizationManager.GetTextTranslation("Pozostało:") + " <b>" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(leftTime);

            yield return new WaitForSeconds(animatorTime);
        }
    }

    private IEnumerator UpdateTimeWhenNewTaskWillBeAvailable(TextMeshProUGUI text)
    {
        // Stops once the state leaves WaitingForNewTask, and the last text written stays on the
        // label.
        while (state == TasksState.WaitingForNewTask)
        {
            float time = (float)(Singleton<Tasks>.Instance.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds;
            text.text = I2.Loc.LocalizationManager.GetTextTranslation("Nowe zadania za:") + " <b>" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(time) + "</b>";
            yield return new WaitForSeconds(animatorTime);
        }
    }

    private void SkipTasksCooldown()
    {
        Singleton<Tasks>.Instance.NewTasksAreAvailable(true);
    }

    /// <summary>
    /// Sets the "Replace tasks" flag, waits 0.5 s and clears it. The null check covers the animator
    /// being destroyed during the wait, but the first SetBool needs animator to have been assigned
    /// by the selection layout.
    /// </summary>
    public IEnumerator PlayReplaceTasksAnimation()
    {
        float time = 0.5f;
        animator.SetBool("Replace tasks", true);
        yield return new WaitForSeconds(time);

        if (animator != null)
        {
            animator.SetBool("Replace tasks", false);
        }
    }
}
