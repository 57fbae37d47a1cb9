using System.Collections;
using Assets.Scripts.Production_line;
using UnityEngine;

/// <summary>
/// Kontrola jakosci: ostatnie stanowisko, przez ktore przechodzi podzespol, zanim trafi na parking.
/// It checks one subassembly at a time.
/// </summary>
public class QualityControlStand : Singleton<QualityControlStand>
{
    [HideInInspector] public float timeOfQualityControl = 3f; // czas oceny auta w sekundach
    private Subassembly subassembly; // podzespol w trakcie oceny

    public bool IsEmpty()
    {
        return subassembly == null;
    }

    /// <summary>
    /// Ocenia podzespol i wysyla go dalej
    /// </summary>
    public IEnumerator StartWork(Subassembly newSubassembly)
    {
        subassembly = newSubassembly;

        // The bonus and the quick upgrade shorten the check, offline time scaling speeds it up.
        float time = timeOfQualityControl
                     * Singleton<Bonuses>.Instance.GetReduceQualityControlTime()
                     * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.FinalStandControlTime, false, false)
                     / OfflineIncomeManager.timeScale;
        yield return new WaitForSeconds(time);

        subassembly = null;
        newSubassembly.MoveToNextWaypoint(false);

        // A finished subassembly may wait on the final stand for this stand to become free.
        Stand finalStand = Singleton<ProductionController>.Instance.GetStand(Singleton<ProductionController>.Instance.numberOfStands);
        if (finalStand != null && Singleton<ProductionController>.Instance.SubassemblyCanBeMoved(finalStand))
        {
            finalStand.ContinueWorkOfProductionLine();
        }
    }
}
