/*
 * Holds a timed goal with a target count, a duration and money and crystal prices. The constructor
 * stores the target under the task's type, Start stamps the start time, FinishTime adds the
 * duration to it, and WasCompleted checks a progress count against the target.
 */
using System;
using UnityEngine;

public class Task
{
    public TaskType type;
    public int carId;
    public string carName;
    public int numberOfCarsToBuild;
    public int numberOfWorkersToTrain;
    public int numberOfBuildingsToUpgrade;
    public int numberOfRequiredTaps;
    public float time;
    public DateTime startedAt;
    public int priceMoney;
    public int priceFans;
    public int priceCrystals;
    public Task(TaskType type, int carId, string carName, int number, float time, int priceMoney, int priceCrystals)
    {
        this.type = type;
        this.carId = carId;
        this.carName = carName;
        // Only the count that matches the type is set; the other counts stay zero, and any other
        // type stores no count.
        if(type == TaskType.ProduceCars) { this.numberOfCarsToBuild = number; }
        else if (type == TaskType.TrainWorkers) { this.numberOfWorkersToTrain = number; }
        else if (type == TaskType.UpgradeBuildings) { this.numberOfBuildingsToUpgrade = number; }
        else if (type == TaskType.Tap) { this.numberOfRequiredTaps = number; }
        this.time = time;
        this.priceMoney = priceMoney;
        this.priceCrystals = priceCrystals;
    }
    public void Start()
    {
        this.startedAt = Player.DateTimeUtcNow();
    }
    /// <summary>
    /// Until Start runs, startedAt is the default DateTime; after it, a time of 90 gives 90 seconds
    /// past the start.
    /// </summary>
    public DateTime FinishTime()
    {
        return startedAt.AddSeconds(this.time);
    }
    public bool WasCompleted(int finished)
    {
        // A Tap task built with number 5 is complete when finished is 5 or more, and not when it
        // is 4.
        if (type == TaskType.ProduceCars)
        {
            return finished >= numberOfCarsToBuild;
        }
        else if (type == TaskType.TrainWorkers)
        {
            return finished >= numberOfWorkersToTrain;
        }
        else if (type == TaskType.UpgradeBuildings)
        {
            return finished >= numberOfBuildingsToUpgrade;
        }
        else if (type == TaskType.Tap)
        {
            return finished >= numberOfRequiredTaps;
        }
        else
        {
            throw new Exception("Unknown task type: " + type.ToString());
        }
    }
}
