using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Production_line.Tasks;
using I2.Loc;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Dzial kadr: pracownicy zatrudnieni na stanowiskach i konserwator, oferty pracy, szkolenia i
/// pensje. The state lives in the static data, which Player saves under "humanResources".
/// </summary>
public class HumanResources : Singleton<HumanResources>
{
    public const string maintenancePersonStandName = "Konserwator";

    public static HumanResourcesData data; // dane dzialu kadr, zapisywane przez Player

    [HideInInspector] public string selectedStandName; // stanowisko, dla ktorego wybierany jest pracownik
    [HideInInspector] public long hiringWorkerPriceInCrystals = 30;
    [HideInInspector] public long replaceWorkersPriceInCrystals = 10;
    [HideInInspector] public float updateUIFrequency = 1f;
    [HideInInspector] public int maxTrainingCharacteristicsValue = 20;

    private float updateWorkersFrequency = 5f;
    private int wagesPeriodInHours = 1; // pensja wyplacana co godzine czasu gry
    private int availableTrainingPeriodInHours = 24; // nowe szkolenie co dobe czasu gry
    private float trainingTimeInSeconds = 300f;
    private int skipTrainingStartPriceInCrystals = 10;
    private int newWorkerOffersHourUtc = 23;

    private readonly List<string> maleNames = new List<string> {"Adam", "Jan", "Piotr", "Marek", "Tomasz", "Krzysztof", "Andrzej", "Pawel", "Michal", "Kamil", "Jakub", "Grzegorz"};
    private readonly List<string> femaleNames = new List<string> {"Anna", "Maria", "Katarzyna", "Agnieszka", "Monika", "Ewa", "Joanna", "Magdalena", "Zofia", "Barbara"};
    private readonly List<string> surnames = new List<string> {"Nowak", "Wojcik", "Kowalczyk", "Wozniak", "Mazur", "Krawczyk", "Kaczmarek", "Zajac", "Krol", "Wieczorek", "Wrobel", "Dudek"};

    private void Start()
    {
        data = Player.Instance.humanResourcesData; // pobiera dane dzialu kadr

        // Stands register in their own Start, so workers are put on them a frame later.
        StartCoroutine(StartInNextFrame());
        StartCoroutine(UpdateWorkers());
    }

    private IEnumerator StartInNextFrame()
    {
        yield return null;

        if (data.notEmployedWorkers.Count == 0 || DateTime.UtcNow >= data.timeWhenNewWorkerOffersWillAppear)
            NewNotEmployedWorkers();

        foreach (var stand in ProductionController.Instance.stands)
            if (stand.WasBuilt())
                EmployWorkerOnStand(stand.number, false);
        MaintenancePerson.Instance.TryToReplaceWorker();

        foreach (var worker in data.employedWorkers)
            if (worker.trains)
                StartCoroutine(UpdateTraining(worker));
    }

    /// <summary>
    /// Wages and new training are due by game time, so one pass now and then settles both.
    /// </summary>
    private IEnumerator UpdateWorkers()
    {
        while (true)
        {
            yield return new WaitForSeconds(updateWorkersFrequency);
            StartCoroutine(PayToWorkers(0));
            StartCoroutine(AddAvailableTrainingToWorkers(0f));
        }
    }

    public static void Save()
    {
        Player.Instance.SaveHumanResources(data);
    }

    #region PANELS

    public void Show()
    {
        AllWorkersPanel.Instance.ShowPanel(true);
    }

    /// <summary>
    /// Shows the offers for the stand picked last.
    /// </summary>
    public void PickedWorkerPanel()
    {
        RecruitmentDepartment(selectedStandName);
    }

    public void RecruitmentDepartment(string standName)
    {
        selectedStandName = standName;
        // The list of all workers gives way to the offers; closing the offers shows it again.
        PanelManager.Instance.TryToClosePanel(Panel.AllWorkers);
        // The panel has a slot for each offer, so missing offers of this stand are made first.
        CreateWorkersForStand(standName);
        RecruitmentDepartmentPanel.Instance.ShowPanel(GetWorkersForStand());
    }

    public Sprite GetWorkerSprite(Worker worker)
    {
        var sprites = Resources.LoadAll<Sprite>("Sprites/Workers");
        return sprites[worker.id % sprites.Length];
    }

    public string GetTrainingInformation(Worker worker)
    {
        return LocalizationManager.GetTextTranslation("Dostępne szkolenia:") + " " + worker.availableTraining;
    }

    public string GetPerkInformation(Worker worker)
    {
        return LocalizationManager.GetTextTranslation("Cecha:") + " " + LocalizationManager.GetTextTranslation(GetPerkName(worker.Perk));
    }

    private string GetPerkName(Perks perk)
    {
        switch (perk)
        {
            case Perks.Speed: return "Szybkość";
            case Perks.SpeedAtOneShift: return "Szybkość na jednej zmianie";
            case Perks.Strength: return "Siła";
            case Perks.Accuracy: return "Dokładność";
            case Perks.Loyalty: return "Lojalność";
            case Perks.Outstanding: return "Wybitny";
            default: return "Emeryt";
        }
    }

    /// <summary>
    /// The wages per hour of game time; with the title they are preceded by their label.
    /// </summary>
    public string GetWagesInformation(Worker worker, bool withTitle)
    {
        return (withTitle ? LocalizationManager.GetTextTranslation("Pensja:") + " " : string.Empty) +
               DisplayedAmount.GetDisplayedAmount((long)worker.Wages()) + " " + Sprites.moneySprite + "/h";
    }

    public string GetTrainingText(float trainingTimeLeft)
    {
        return LocalizationManager.GetTextTranslation("Szkolenie:") + " " + DisplayedLeftTime.WithoutSquareBrackets(trainingTimeLeft);
    }

    #endregion PANELS

    #region WORKERS

    public Worker WorkerWasEmployedOnStand(string standName)
    {
        return data.employedWorkers.FirstOrDefault(worker => worker.workInformation.standName == standName);
    }

    public Worker GetWorker(Stand stand)
    {
        return WorkerWasEmployedOnStand(stand.standName);
    }

    public bool MaintenancePersonIsHired()
    {
        return WorkerWasEmployedOnStand(maintenancePersonStandName) != null;
    }

    public List<Worker> GetWorkersForStand()
    {
        return data.notEmployedWorkers.FindAll(worker => worker.workInformation.standName == selectedStandName);
    }

    /// <summary>
    /// Zatrudnia pracownika z ofert na jego stanowisku
    /// </summary>
    public void EmployWorker(Worker worker)
    {
        if (worker.hiredByPayingCrystals)
            Player.SubtractCrystals(hiringWorkerPriceInCrystals);

        data.notEmployedWorkers.Remove(worker);
        worker.dates.dateOfEmployment = Player.Instance.dateTime;
        worker.dates.dateOfReceiptOfSalary = Player.Instance.dateTime;
        worker.dates.dateOfReceiptOfAvailableTraining = Player.Instance.dateTime.AddHours(availableTrainingPeriodInHours);
        data.employedWorkers.Add(worker);
        Save();

        PutWorkerToWork(worker);

        Achievements.Instance.SetAmountForAchievement(data.employedWorkers.Count, AchievementType.EmployWorker);
    }

    /// <summary>
    /// Puts the worker employed on the stand (if any) to work there; once the final stand is built
    /// the maintenance person can work too.
    /// </summary>
    public void EmployWorkerOnStand(int standNo, bool isFinalStand)
    {
        var stand = ProductionController.Instance.GetStand(standNo);
        if (stand != null)
            stand.TryToReplaceWorker();

        if (isFinalStand)
            MaintenancePerson.Instance.TryToReplaceWorker();
    }

    public void DismissWorker(Worker worker)
    {
        data.employedWorkers.Remove(worker);
        worker.trains = false;
        Save();

        PutWorkerToWork(worker);

        Achievements.Instance.AddAmountToAchievement(1, AchievementType.DismissWorker);
    }

    /// <summary>
    /// The stand (or the maintenance person) of the worker takes whoever is employed there now.
    /// </summary>
    private void PutWorkerToWork(Worker worker)
    {
        if (worker.IsMaintenancePerson())
        {
            MaintenancePerson.Instance.TryToReplaceWorker();
            return;
        }

        var stand = ProductionController.Instance.GetStand(worker.workInformation.standName);
        if (stand != null)
            stand.TryToReplaceWorker();
    }

    /// <summary>
    /// Worker speed and strength shorten the cycle up to a half; the faster workers bonus shortens
    /// it further. For example, 10 speed and 10 strength give 3 * 0.75 = 2.25 s.
    /// </summary>
    public float GetTimeOfFinishingSingleWork(Worker worker)
    {
        float skills = worker.characteristics.speed + worker.characteristics.strength;
        float time = Stand.defaultTimeOfFinishingSingleWork * (1f - skills / (2f * maxTrainingCharacteristicsValue) / 2f);
        return time * Singleton<Bonuses>.Instance.GetFasterWorkersMultiplier();
    }

    public bool WorkersCantBeTrained()
    {
        return !data.employedWorkers.Any(worker => !worker.IsMaintenancePerson() && worker.CanTrain());
    }

    #endregion WORKERS

    #region OFFERS

    /// <summary>
    /// Nowe oferty pracy dla kazdego stanowiska i konserwatora
    /// </summary>
    public void NewNotEmployedWorkers()
    {
        data.notEmployedWorkers.Clear();
        foreach (var stand in ProductionController.Instance.stands)
            CreateWorkersForStand(stand.standName);
        CreateWorkersForStand(maintenancePersonStandName);

        // New offers appear at 23:00 UTC today, or tomorrow when that time has already passed.
        data.timeWhenNewWorkerOffersWillAppear = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, newWorkerOffersHourUtc, 0, 0);
        if (DateTime.UtcNow >= data.timeWhenNewWorkerOffersWillAppear)
            data.timeWhenNewWorkerOffersWillAppear = data.timeWhenNewWorkerOffersWillAppear.AddDays(1.0);

        Save();
    }

    /// <summary>
    /// Fills the stand's offers up to the panel's slots. The last slot is a worker paid with
    /// crystals, unless the stand already has one.
    /// </summary>
    private void CreateWorkersForStand(string standName)
    {
        var offers = data.notEmployedWorkers.FindAll(worker => worker.workInformation.standName == standName);
        var numberOfOffers = RecruitmentDepartmentPanel.Instance.workers;
        for (var i = offers.Count; i < numberOfOffers; i++)
        {
            var hiredByPayingCrystals = i == numberOfOffers - 1 && !offers.Any(worker => worker.hiredByPayingCrystals);
            var worker = new Worker(standName, hiredByPayingCrystals);
            offers.Add(worker);
            data.notEmployedWorkers.Add(worker);
        }
    }

    public IEnumerator ReplaceWorkers(float timeLeft)
    {
        if (timeLeft > 0)
            yield return new WaitForSeconds(timeLeft);

        // Several panels may wait for the same time; only the first one replaces the offers.
        if (DateTime.UtcNow >= data.timeWhenNewWorkerOffersWillAppear)
        {
            NewNotEmployedWorkers();
            PanelManager.Instance.TryToRefreshPanel(Panel.RecruitmentDepartment);
        }
    }

    public void ReplaceWorkersAdvertisement()
    {
        NewNotEmployedWorkers();
        PanelManager.Instance.TryToRefreshPanel(Panel.RecruitmentDepartment);
    }

    public void ReplaceWorkersCrystals()
    {
        Player.SubtractCrystals(replaceWorkersPriceInCrystals);
        ReplaceWorkersAdvertisement();
    }

    public string GetRandomName(bool canBeWoman)
    {
        var names = (canBeWoman && Random.Range(0, 2) == 0) ? femaleNames : maleNames;
        return names[Random.Range(0, names.Count)] + " " + surnames[Random.Range(0, surnames.Count)];
    }

    /// <summary>
    /// A worker paid with crystals is outstanding; the others get one of the ordinary perks.
    /// </summary>
    public Perks GetPerk(bool hiredByPayingCrystals)
    {
        if (hiredByPayingCrystals)
            return Perks.Outstanding;
        var perks = new List<Perks> {Perks.Speed, Perks.Strength, Perks.Accuracy, Perks.Loyalty, Perks.Retiree};
        return perks[Random.Range(0, perks.Count)];
    }

    public int GetAvailableTraining(bool hiredByPayingCrystals)
    {
        return hiredByPayingCrystals ? 3 : 1;
    }

    public int GetWages()
    {
        return Random.Range(10, 21);
    }

    #endregion OFFERS

    #region WAGES

    /// <summary>
    /// Pays every wage that fell due by game time, one per hour since the last payment.
    /// </summary>
    public IEnumerator PayToWorkers(int delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        long wages = 0;
        foreach (var worker in data.employedWorkers)
        {
            while (Player.Instance.dateTime >= worker.dates.dateOfReceiptOfSalary.AddHours(wagesPeriodInHours))
            {
                wages += worker.Wages();
                worker.dates.dateOfReceiptOfSalary = worker.dates.dateOfReceiptOfSalary.AddHours(wagesPeriodInHours);
            }
        }

        if (wages > 0)
        {
            Player.SubtractMoney(wages);
            data.alreadyPaidWages += (ulong)wages;
            Achievements.Instance.AddAmountToAchievement(wages, AchievementType.Salary);
            Save();
        }
    }

    #endregion WAGES

    #region TRAINING

    /// <summary>
    /// Each worker who can still train gets one training for every day of game time.
    /// </summary>
    public IEnumerator AddAvailableTrainingToWorkers(float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        var added = false;
        foreach (var worker in data.employedWorkers)
        {
            while (Player.Instance.dateTime >= worker.dates.dateOfReceiptOfAvailableTraining)
            {
                if (!worker.IsMaintenancePerson() && worker.CanTrain())
                    worker.availableTraining++;
                worker.dates.dateOfReceiptOfAvailableTraining = worker.dates.dateOfReceiptOfAvailableTraining.AddHours(availableTrainingPeriodInHours);
                added = true;
            }
        }

        if (added)
        {
            Save();
            PanelManager.Instance.TryToRefreshPanel(Panel.AllWorkers);
        }
    }

    public void AddAvailableTrainingForAllWorkers(int amount)
    {
        foreach (var worker in data.employedWorkers)
            worker.availableTraining += amount;
        Save();
        PanelManager.Instance.TryToRefreshPanel(Panel.AllWorkers);
    }

    /// <summary>
    /// Every training done makes the next one longer: 5, 10, 15 minutes and so on.
    /// </summary>
    public float GetTrainingTime(int trainingsDone)
    {
        return trainingTimeInSeconds * (trainingsDone + 1);
    }

    public int GetSkipTrainingPriceInCrystals(int trainingsDone)
    {
        return skipTrainingStartPriceInCrystals + trainingsDone * 2;
    }

    public float GetTrainingTimeLeft(Worker worker)
    {
        return Mathf.Max(0f, (float)(worker.trainingInformation.endDate - DateTime.UtcNow).TotalSeconds);
    }

    /// <summary>
    /// Rozpoczyna szkolenie: pracownik nie pracuje az do jego konca
    /// </summary>
    public void StartTraining(Worker worker)
    {
        worker.availableTraining--;
        worker.trains = true;
        worker.trainingInformation.startDate = DateTime.UtcNow;
        worker.trainingInformation.endDate = worker.trainingInformation.startDate.AddSeconds(GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
        // Each characteristic below its ceiling rises by one; wages rise with them, except for
        // loyal workers.
        worker.trainingInformation.trainingEffects.willAccuracyIncrease = worker.characteristics.accuracy < worker.characteristics.maxAccuracy;
        worker.trainingInformation.trainingEffects.willSpeedIncrease = worker.characteristics.speed < worker.characteristics.maxSpeed;
        worker.trainingInformation.trainingEffects.willStrengthIncrease = worker.characteristics.strength < worker.characteristics.maxStrength;
        worker.trainingInformation.trainingEffects.willWagesIncrease = worker.Perk != Perks.Loyalty;
        Save();

        PutWorkerToWork(worker);
        StartCoroutine(UpdateTraining(worker));

        PanelManager.Instance.TryToRefreshPanel(Panel.Training);
        Tutorial.Instance.TryToHide(TutorialStep.TrainingOfWorker);
    }

    private IEnumerator UpdateTraining(Worker worker)
    {
        while (worker.trains && GetTrainingTimeLeft(worker) > 0)
            yield return new WaitForSeconds(updateUIFrequency);

        TrainingCompleted(worker);
    }

    public void SkipTrainingWatchAd(Worker worker)
    {
        TrainingCompleted(worker);
    }

    public void SkipTrainingCrystals(Worker worker)
    {
        // The price shown on the panel falls as the training goes on.
        Player.SubtractCrystals(TrainingPanel.Instance.crystalsForSkip);
        TrainingCompleted(worker);
    }

    private void TrainingCompleted(Worker worker)
    {
        // A skipped training is already completed when its coroutine ends.
        if (!worker.trains)
            return;

        worker.trains = false;
        worker.trainingInformation.amountOfTrainingCompleted++;
        if (worker.trainingInformation.trainingEffects.willAccuracyIncrease)
            worker.characteristics.accuracy++;
        if (worker.trainingInformation.trainingEffects.willSpeedIncrease)
            worker.characteristics.speed++;
        if (worker.trainingInformation.trainingEffects.willStrengthIncrease)
            worker.characteristics.strength++;
        Save();

        PutWorkerToWork(worker);

        Singleton<Tasks>.Instance.WorkerWasTrained();
        Achievements.Instance.AddAmountToAchievement(1, AchievementType.TrainingOfWorker);
        if (worker.Perk == Perks.Outstanding && worker.IsIdeal())
            Achievements.Instance.AddAmountToAchievement(1, AchievementType.IdealWorker);

        PanelManager.Instance.TryToRefreshPanel(Panel.Training);
    }

    #endregion TRAINING
}
