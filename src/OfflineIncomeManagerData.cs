/*
 * Holds offline income that has not been collected, along with its offline seconds.
 */
using UnityEngine;

public class OfflineIncomeManagerData
{
    public ulong notCollectedIncome;
    public int secondOfflineForNotCollectedIncome;
}
