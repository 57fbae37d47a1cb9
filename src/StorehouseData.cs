using System.Collections.Generic;

public class StorehouseData
{
    public int level;
    public float upgradingTimeInSeconds;
    public bool upgradingInProgress;
    public float upgradingTimePassed;
    /// <summary>
    /// Defaults to 50 until assigned.
    /// </summary>
    public int capacity = 50;

    /// <summary>
    /// Starts empty; the indexer throws KeyNotFoundException for absent keys.
    /// </summary>
    public Dictionary<int, int> rawMaterials = new Dictionary<int, int>();
}
