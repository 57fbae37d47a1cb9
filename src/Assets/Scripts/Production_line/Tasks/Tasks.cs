/*
 * Runs the player's timed task cycle, moving a shared TasksData record through three states:
 * choosing among generated offers (NotSelected), working on one accepted task (Selected), and
 * waiting for new offers (WaitingForNewTask). Game systems report progress through the
 * CarWasBuilt, WorkerWasTrained, BuidlingWasUpgraded and TapWasDone handlers, which raise a
 * counter that the selected task checks for completion. Two coroutines drive the time-based moves:
 * one fails the task when its time runs out, and one reopens the offers after the waiting period.
 * Most state changes are saved through Player.SaveTasks so progress survives a restart.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;

namespace Assets.Scripts.Production_line.Tasks
{
    public class Tasks : Singleton<Tasks>
    {
        /// <summary>
        /// Tuning values are public but hidden from the Inspector, so they keep their defaults
        /// unless code changes them.
        /// </summary>
        [HideInInspector]
        public float timeForNewTasksToBeAvailableInHours = 6;
        [HideInInspector]
        public int priceInCrystalsToSkipWaiting = 5;
        [HideInInspector]
        public int numberOfTasksToSelectFrom = 3;
        /// <summary>
        /// These properties read straight from the persisted TasksData, so the saved record is the
        /// only copy of the task state.
        /// </summary>
        [HideInInspector]
        public TasksState state { get { return data.state; } }
        [HideInInspector]
        public System.DateTime timeWhenNewTasksWillBeAvailable { get { return data.timeWhenNewTasksWillBeAvailable; } }
        [HideInInspector]
        public List<Task> tasksToSelectFrom { get { return data.tasksToSelectFrom; } }
        [HideInInspector]
        public Task selectedTask { get { return data.selectedTask; } }
        [HideInInspector]
        public int numberOfCarsBuilt { get { return data.numberOfCarsBuilt; } }
        [HideInInspector]
        public int numberOfWorkersToTrain { get { return data.numberOfWorkersToTrain; } }
        [HideInInspector]
        public int numberOfBuildingsToUpgrade { get { return data.numberOfBuildingsToUpgrade; } }
        [HideInInspector]
        public int numberOfTaps { get { return data.numberOfTaps; } }

        private System.DateTime timeWhenTasksWereCreated { get { return data.timeWhenTasksWereCreated; } }

        private const float TASK_TIME_PER_HOUR = 3600f;
        private const int HUNDRED_MILIARDS = 200000;
        private const int MAX_TIME_TO_CREATE_TASK_IN_HOURS = 6;
        private const int PROBABILITY_OF_WAITING_TASK = 8;
        private const int MIN_NUMBER_OF_PAYMENTS = 100;
        private const int MAX_NUMBER_OF_HOURS = 1001;
        private const int MAX_NUMBER_OF_TAPS = 10;
        private const float TASK_TIME_MULTIPLIER = 1.5f;

        /// <summary>
        /// The money reward for a car task is the materials price times a random factor between
        /// these two values, per car.
        /// </summary>
        private float minMoneyRewardMultiplier = 10f;
        private float maxMoneyRewardMultiplier = 37.5f;

        private TasksData data;

        /// <summary>
        /// Loads saved task data. If reading it throws, fresh data is created and saved so the
        /// later code always has a record to use.
        /// </summary>
        private void Start()
        {
            try
            {
                data = Singleton<Player>.Instance.tasksData;
            }
            catch
            {
                data = new TasksData();
                Singleton<Player>.Instance.SaveTasks(data);
            }

            // Restoring a running task waits until the offline-income panel is closed or skipped.
            EventManager.AddListener(EventName.OFFLINE_INCOME_PANEL_WAS_CLOSED_OR_NOT_SHOWN, OnStart);
        }

        /// <summary>
        /// Restarts the failure timer for a task that was selected before the game closed. A
        /// negative remaining time is clamped to 0, so an already-expired task fails almost at
        /// once. Any exception here resets and saves the task data.
        /// </summary>
        private void OnStart()
        {
            try
            {
                if (state == TasksState.Selected)
                {
                    double taskTimeLeft = GetTaskTimeLeft(false);
                    StartCoroutine(TaskWasNotCompleted(taskTimeLeft > 0 ? (float)taskTimeLeft : 0, data.selectedTask));
                }
            }
            catch
            {
                data = new TasksData();
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }

        /// <summary>
        /// Moves to the offer-selection state with freshly generated tasks. The popup refresh can
        /// be suppressed through showPopup.
        /// </summary>
        public void NewTasksAreAvailable(bool showPopup = true)
        {
            data.state = TasksState.NotSelected;
            CreateNewTasks();

            if (showPopup)
                Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.WaitingForNewTask);
        }

        /// <summary>
        /// Waits the given seconds, then checks the state and the clock again. Offers reopen only
        /// if the game is still waiting and the availability time has strictly passed.
        /// </summary>
        private IEnumerator CheckIfWaitingTimeWasFinished(float time)
        {
            yield return new WaitForSeconds(time);

            if (state == TasksState.WaitingForNewTask && timeWhenNewTasksWillBeAvailable < Player.DateTimeUtcNow())
            {
                NewTasksAreAvailable();
            }
        }

        /// <summary>
        /// Offers are made again if there are none, or if they were created longer ago than the
        /// waiting period. For example, offers from 7 hours ago are replaced when the limit is 6.
        /// </summary>
        public void OnInstantiateSelectTaskPanel()
        {
            if (tasksToSelectFrom == null || TasksToSelectAreTooOld())
                CreateNewTasks();
        }

        private bool TasksToSelectAreTooOld()
        {
            return (Player.DateTimeUtcNow() - timeWhenTasksWereCreated).TotalHours > timeForNewTasksToBeAvailableInHours;
        }

        /// <summary>
        /// The state and selectedTask are set before selectedTask.Start() runs. The failure timer
        /// uses the task's own duration in seconds.
        /// </summary>
        public void AcceptTask(Task task)
        {
            data.state = TasksState.Selected;
            data.selectedTask = task;
            selectedTask.Start();

            StartCoroutine(TaskWasNotCompleted(task.time, selectedTask));
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.SelectTask);
            Singleton<Player>.Instance.SaveTasks(data);
        }

        /// <summary>
        /// The task captured when the timer started is compared with the current selection. If that
        /// task was completed, or another task has been accepted since, the old timer ends without
        /// doing anything.
        /// </summary>
        public IEnumerator TaskWasNotCompleted(float time, Task currentTask)
        {
            yield return new WaitForSeconds(time);

            if (selectedTask == currentTask)
            {
                Singleton<Mailbox>.Instance.AddMessage(LocalizationManager.GetTextTranslation("Niestety, zadanie nie zostało wykonane"));
                TaskEnded();
                Singleton<Sounds>.Instance.PlaySound(SoundName.TaskFailed);
            }
        }

        /// <summary>
        /// Rerolls the offers on request and plays the replace animation on the tasks panel.
        /// </summary>
        public void ChangeTasks()
        {
            CreateNewTasks();
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.SelectTask);
            StartCoroutine(Singleton<TasksPanel>.Instance.PlayReplaceTasksAnimation());
        }

        /// <summary>
        /// DoNotShowNextAnimation is called before each of the two rewards, so neither payment
        /// animation plays.
        /// </summary>
        private void TaskWasCompleted()
        {
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddMoney(selectedTask.priceMoney);

            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddCrystals(selectedTask.priceCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Tasks);

            // AddMessage must run before TaskEnded, because TaskEnded sets selectedTask to null
            // and AddMessage reads the reward amounts from it.
            AddMessage();
            TaskEnded();

            Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Task);
            Singleton<Sounds>.Instance.PlaySound(SoundName.TaskCompleted);
        }

        /// <summary>
        /// Builds a localization key from the base sentence plus one digit per reward. Both rewards
        /// give base+"12" and one reward gives base+"1". After translation, each "/i/" placeholder
        /// is replaced with the i-th reward text. With only crystals, that reward fills "/1/".
        /// </summary>
        private void AddMessage()
        {
            string completedTaskInfo = "Zadanie wykonane. Otrzymałeś ";

            bool moneyReward = selectedTask.priceMoney > 0;
            bool crystalsReward = selectedTask.priceCrystals > 0;

            List<string> rewards = new List<string>();

            if (moneyReward)
            {
                rewards.Add(DisplayedAmount.GetDisplayedAmount((long)selectedTask.priceMoney) + " " + Sprites.moneySprite);
            }

            if (crystalsReward)
            {
                rewards.Add(DisplayedAmount.GetDisplayedAmount((long)selectedTask.priceCrystals) + " " + Sprites.crystalsSprite);
            }

            for (int i = 1; i <= rewards.Count; i++)
            {
                completedTaskInfo += i.ToString();
            }
            completedTaskInfo = LocalizationManager.GetTextTranslation(completedTaskInfo);
            for (int i = 1; i <= rewards.Count; i++)
            {
                completedTaskInfo = completedTaskInfo.Replace("/" + i.ToString() + "/", rewards[i - 1]);
            }

            Singleton<Mailbox>.Instance.AddMessage(completedTaskInfo);
        }

        /// <summary>
        /// Shared by success and failure: clears all four progress counters and the selection,
        /// starts the waiting period of timeForNewTasksToBeAvailableInHours, and schedules the
        /// check for when it ends.
        /// </summary>
        private void TaskEnded()
        {
            data.numberOfCarsBuilt = 0;
            data.numberOfWorkersToTrain = 0;
            data.numberOfBuildingsToUpgrade = 0;
            data.numberOfTaps = 0;

            data.selectedTask = null;
            data.state = TasksState.WaitingForNewTask;

            data.timeWhenNewTasksWillBeAvailable = Player.DateTimeUtcNow().AddHours(timeForNewTasksToBeAvailableInHours);
            StartCoroutine(CheckIfWaitingTimeWasFinished((float)(timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds));

            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.TaskSelected);
            Singleton<Player>.Instance.SaveTasks(data);
        }

        /// <summary>
        /// Only cars whose id matches the task's carId are counted. The data is saved for any
        /// produce-cars task, even when the car does not match.
        /// </summary>
        public void CarWasBuilt(CarInformation carInformation)
        {
            if (selectedTask != null && selectedTask.type == TaskType.ProduceCars)
            {
                if (selectedTask.carId == carInformation.id)
                {
                    data.numberOfCarsBuilt++;
                    if (selectedTask.WasCompleted(data.numberOfCarsBuilt))
                    {
                        TaskWasCompleted();
                    }
                }
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }

        /// <summary>
        /// The counter goes up only while a train-workers task is selected, and completion is
        /// judged by the task's WasCompleted.
        /// </summary>
        public void WorkerWasTrained()
        {
            if (selectedTask != null && selectedTask.type == TaskType.TrainWorkers)
            {
                data.numberOfWorkersToTrain++;
                if (selectedTask.WasCompleted(data.numberOfWorkersToTrain))
                {
                    TaskWasCompleted();
                }
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }

        /// <summary>
        /// Works like the worker handler, but for building-upgrade tasks.
        /// </summary>
        public void BuidlingWasUpgraded()
        {
            if (selectedTask != null && selectedTask.type == TaskType.UpgradeBuildings)
            {
                data.numberOfBuildingsToUpgrade++;
                if (selectedTask.WasCompleted(data.numberOfBuildingsToUpgrade))
                {
                    TaskWasCompleted();
                }
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }

        /// <summary>
        /// Works like the worker handler, but counts taps for a tap task.
        /// </summary>
        public void TapWasDone()
        {
            if (selectedTask != null && selectedTask.type == TaskType.Tap)
            {
                data.numberOfTaps++;
                if (selectedTask.WasCompleted(data.numberOfTaps))
                {
                    TaskWasCompleted();
                }
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }

        /// <summary>
        /// Fills the list up to numberOfTasksToSelectFrom offers and reuses the existing list if
        /// there is one. If a drawn type cannot be offered right now (no trainable workers or no
        /// upgradable buildings), i is decremented and the draw is repeated for the same slot.
        /// ProduceCars and Tap never retry.
        /// </summary>
        private void CreateNewTasks()
        {
            data.timeWhenTasksWereCreated = Player.DateTimeUtcNow();

            if (tasksToSelectFrom != null)
            {
                tasksToSelectFrom.Clear();
            }
            else
            {
                data.tasksToSelectFrom = new List<Task>();
            }

            CarInformation mostExpensiveCar = Singleton<Production>.Instance.GetMostExpensiveCar();
            for (int i = 0; i < numberOfTasksToSelectFrom; i++)
            {
                switch (GetRandomTaskType())
                {
                    case TaskType.ProduceCars:
                        CreateProduceCarsTask(mostExpensiveCar, i);
                        break;

                    case TaskType.TrainWorkers:

                        if (Singleton<HumanResources>.Instance.WorkersCantBeTrained())
                        {
                            i--;
                            continue;
                        }

                        CreateTrainWorkersTask();
                        break;

                    case TaskType.UpgradeBuildings:

                        if (Singleton<ProductionController>.Instance.BuildingsCantBeUpgraded())
                        {
                            i--;
                            continue;
                        }

                        CreateUpgradeBuildingsTask();
                        break;

                    case TaskType.Tap:
                        CreateTapTask();
                        break;
                }
            }
            Singleton<Player>.Instance.SaveTasks(data);
        }

        /// <summary>
        /// Each later slot asks for more cars: slot 0 gives 5..10 and slot 2 gives 15..20, because
        /// the int Random.Range excludes its upper bound, hence the +1. The time is 1.5 times the
        /// total construction time, divided by 125 in the testing shortcut.
        /// </summary>
        private void CreateProduceCarsTask(CarInformation car, int orderNumber)
        {
            int carId = car.id;
            string carType = Singleton<Production>.Instance.GetHumanizedCarType(car);

            int numberOfCarsToBuildMin = 5 * (orderNumber + 1);
            int numberOfCarsToBuildMax = numberOfCarsToBuildMin + 5;
            int numberOfCarsToBuild = UnityEngine.Random.Range(numberOfCarsToBuildMin, numberOfCarsToBuildMax + 1);

            float time = (car.GetCarConstructionTime() * numberOfCarsToBuild) * 1.5f;
            if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
                time = time / 125f;

            float priceOfMaterials = car.GetPriceOfMaterials();
            // Example: materials at 100, a factor of 20 and 8 cars give 16000. Convert.ToInt32
            // rounds to the nearest integer and throws on overflow.
            int numberOfAssemblyLines = Convert.ToInt32(priceOfMaterials * UnityEngine.Random.Range(minMoneyRewardMultiplier, maxMoneyRewardMultiplier) * numberOfCarsToBuild);

            int crystalsRewardToShow = 0;
            // There is a 1-in-20 chance of a crystal bonus of 5..9, since the int range excludes
            // MAX_NUMBER_OF_TAPS.
            if (UnityEngine.Random.Range(0f, 1f) <= (1f / 20f))
            {
                crystalsRewardToShow = UnityEngine.Random.Range(5, MAX_NUMBER_OF_TAPS);
            }

            tasksToSelectFrom.Add(new Task(TaskType.ProduceCars, carId, carType, numberOfCarsToBuild, time, numberOfAssemblyLines, crystalsRewardToShow));
        }

        /// <summary>
        /// The worker count is 1..5, with 3600 seconds and a reward of 200000 per worker. For
        /// example, 3 workers give 10800 s and 600000.
        /// </summary>
        private void CreateTrainWorkersTask()
        {
            int numberOfTrainedWorkers = UnityEngine.Random.Range(1, 6);

            float time = numberOfTrainedWorkers * TASK_TIME_PER_HOUR;

            int priceInCrystals = numberOfTrainedWorkers * 200000;

            tasksToSelectFrom.Add(new Task(TaskType.TrainWorkers, 0, string.Empty, numberOfTrainedWorkers, time, priceInCrystals, 0));
        }

        /// <summary>
        /// The building count is 1..7, and the reward scales with era, with era 0 counted as 1. For
        /// example, 4 buildings in era 3 give 4*200000*3 = 2400000.
        /// </summary>
        private void CreateUpgradeBuildingsTask()
        {
            int numberOfUpgradedBuildings = UnityEngine.Random.Range(1, 8);

            float time = numberOfUpgradedBuildings * TASK_TIME_PER_HOUR;

            int era = Singleton<Era>.Instance.GetEra();
            int priceInCrystals = numberOfUpgradedBuildings * 200000 * (era == 0 ? 1 : era);

            tasksToSelectFrom.Add(new Task(TaskType.UpgradeBuildings, 0, string.Empty, numberOfUpgradedBuildings, time, priceInCrystals, 0));
        }

        /// <summary>
        /// The tap count is 100..1000, with 10 seconds allowed per tap. The reward is the default
        /// income times the taps times 1.5. For example, 500 taps give 5000 s.
        /// </summary>
        private void CreateTapTask()
        {
            int numberOfTaps = UnityEngine.Random.Range(MIN_NUMBER_OF_PAYMENTS, MAX_NUMBER_OF_HOURS);

            float time = numberOfTaps * MAX_NUMBER_OF_TAPS;

            int priceInCrystals = Convert.ToInt32(Singleton<EarningsAnimatorManager>.Instance.GetDefaultIncome() * numberOfTaps * 1.5f);

            tasksToSelectFrom.Add(new Task(TaskType.Tap, 0, string.Empty, numberOfTaps, time, priceInCrystals, 0));
        }

        /// <summary>
        /// Picks uniformly from every declared TaskType value, because the int Random.Range upper
        /// bound is exclusive.
        /// </summary>
        private TaskType GetRandomTaskType()
        {
            Array values = Enum.GetValues(typeof(TaskType));

            return (TaskType)values.GetValue(UnityEngine.Random.Range(0, values.Length));
        }

        /// <summary>
        /// Gives the seconds until the selected task's finish time, optionally plus the saved
        /// offline time, and 0 when no task is selected. The result can be negative once the
        /// deadline has passed.
        /// </summary>
        public double GetTaskTimeLeft(bool includeOfflineTime)
        {
            if (data.state == TasksState.Selected)
            {
                return (data.selectedTask.FinishTime() - Player.DateTimeUtcNow()).TotalSeconds + (includeOfflineTime ? Singleton<SaveGame>.Instance.GetOfflineTime() : 0);
            }
            return 0;
        }

        /// <summary>
        /// Maps an offline-income car type to the first matching car. First throws
        /// InvalidOperationException if no car has that type.
        /// </summary>
        public void CarWasBuilt(OfflineIncome.CarType carType)
        {
            CarWasBuilt(Singleton<Production>.Instance.cars.First(car => car.carType == carType));
        }
    }
}
