/*
 * Holds production state: an all-stands-built flag and stand data keyed by integer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductionControllerData
{
    public bool allStandsWereBuilt;
    /// <summary>
    /// Starts as an empty dictionary, so lookups need no null check.
    /// </summary>
    public Dictionary<int, StandData> stands = new Dictionary<int, StandData>();
}
