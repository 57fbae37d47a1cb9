/// <summary>
/// Tasks picks one of these at random, each equally likely.
/// </summary>
public enum TaskType {ProduceCars, TrainWorkers, UpgradeBuildings, Tap}
