/*
 * Holds the production line's stands and their saved data, and answers lookups over them by
 * number, name or position. Start loads the data from the player, marks the line complete when no
 * saved stand is still Available or Hidden, and reveals quality control if so. Stands register
 * through AddStand; once the expected count has arrived, the list is sorted by number and each
 * stand works out its materials. Building a stand unlocks the next hidden one, or else finishes
 * the line, adds an era and saves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Controls production logic: production of trucks, progress, etc...
/// Side tasks:
/// - updating stands: materials, progress, current truck, etc...
/// - building new stands
/// - building new subassemblies
/// - moving subassemblies;
/// </summary>
public class ProductionController : Singleton<ProductionController>
{
    [UnityEngine.HideInInspector]
    public bool canShowTutorial;

    public ProductionControllerData data;

    [UnityEngine.HideInInspector]
    public List<Stand> stands = new List<Stand>();

    [UnityEngine.HideInInspector]
    public int normalAccelerationOfGameTime = 4;

    public GameObject qualityControl;

    [UnityEngine.HideInInspector]
    public int numberOfStands = 5;

    public float upgradeAndBuildFrequency { get; private set; }

    private void Start()
    {
        data = Singleton<Player>.Instance.productionControllerData;
        // At least one saved stand is required, so an empty dictionary counts as not built.
        data.allStandsWereBuilt = data.stands.Count > 0 && !System.Linq.Enumerable.Any(data.stands, delegate (KeyValuePair<int, StandData> entry)
    {
        return entry.Value.state == StandState.Available || entry.Value.state == StandState.Hidden;
    });
        if (data.allStandsWereBuilt)
        {
            ShowQualityControlStand();
        }

        upgradeAndBuildFrequency = 0.1f;
        Singleton<Parking>.Instance.OnStart();
        StartCoroutine(UpdateCanShowTutorial(1f));
        CheckForErrorInBuildingOfProductionLine();
    }

    public StandState GetDefaultStandState(int standNumber)
    {
        return standNumber == 1 ? StandState.Available : StandState.Hidden;
    }

    /// <summary>
    /// Stand numbers run one ahead of list indices, so index standNumber is the following stand:
    /// stand 2 gives stands[2], which is stand 3. The last stand gets null. This relies on AddStand
    /// having sorted the list.
    /// </summary>
    public Stand GetNextStand(int standNumber)
    {
        if (standNumber < stands.Count)
        {
            return stands[standNumber];
        }

        return null;
    }

    /// <summary>
    /// For stand 3, index 1 holds stand 2; stand 1 gets null.
    /// </summary>
    public Stand GetPreviousStand(int standNumber)
    {
        if (standNumber - 2 >= 0)
        {
            return stands[standNumber - 2];
        }

        return null;
    }

    /// <summary>
    /// Returns the first stand in list order that reports upcoming maintenance.
    /// </summary>
    public Stand GetStandWhichRequiresRepair()
    {
        for (int i = 0; i < stands.Count; i = i + 1)
        {
            if (stands[i].StandWillSoonRequireMaintenance())
            {
                return stands[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 0 when no stand has this name.
    /// </summary>
    public int GetStandNumber(string standName)
    {
        if (!System.Linq.Enumerable.Any(stands, delegate (Stand stand)
        {
            return stand.standName == standName;
        }))
        {
            return 0;
        }

        return System.Linq.Enumerable.First(stands, delegate (Stand stand)
        {
            return stand.standName == standName;
        }).number;
    }

    /// <summary>
    /// Only the first hidden stand in list order is unlocked per call; finding none means every
    /// stand is built.
    /// </summary>
    public void StandWasBuilt()
    {
        data.allStandsWereBuilt = true;

        for (int i = 0; i < stands.Count; i = i + 1)
        {
            if (stands[i].state == StandState.Hidden)
            {
                data.allStandsWereBuilt = false;
                stands[i].ChangeState(StandState.Available);
                break;
            }
        }

        if (data.allStandsWereBuilt)
        {
            ShowQualityControlStand();
            Congratulations.Instance.ShowPanel(CongratulationsType.WholeProductionLine,
            delegate
            {
                Singleton<Tutorial>.Instance.TryToShow(TutorialStep.WholeProductionLineWasBuilt);
            },
            null,
            false);
            Singleton<Era>.Instance.AddEra();
            Singleton<Player>.Instance.SaveProductionController(data);
        }
    }

    public void UpdateQuickButtonsForAllStands()
    {
        foreach (Stand stand in stands)
        {
            stand.appearance.UpdateQuickButtons();
        }
    }

    public Stand GetStand(int number)
    {
        foreach (Stand stand in stands)
        {
            if (stand.number == number)
            {
                return stand;
            }
        }

        return null;
    }

    public Stand GetStand(string standName)
    {
        foreach (Stand stand in stands)
        {
            if (stand.standName == standName)
            {
                return stand;
            }
        }

        return null;
    }

    public void AddStand(Stand stand)
    {
        stands.Add(stand);
        // Sorting and material setup run only when the count equals numberOfStands exactly, so
        // stands added after that point are neither re-sorted nor set up.
        if (stands.Count == numberOfStands)
        {
            stands = stands.OrderBy(delegate (Stand x)
        {
            return x.number;
        }).ToList();
            foreach (Stand orderedStand in stands)
            {
                orderedStand.SetMaterialsRequiredToBuildSubassembly();
            }
        }
    }

    public bool BuildingsCantBeUpgraded()
    {
        return System.Linq.Enumerable.All(stands, delegate (Stand stand) { return stand.IsAtMaxLevel(); }) && Singleton<Storehouse>.Instance.IsAtMaxLevel() && Singleton<Parking>.Instance.IsAtMaxLevel();
    }

    public int NumberOfMaterialsRequiredToStartProduction()
    {
        // The first stand's requirement stands for the whole line; the list indexer throws if no
        // stand is registered.
        return stands[0].materialsRequiredToBuildSubassembly;
    }

    public bool SubassemblyCanBeMoved(Stand standInWhichSubassemblyIs)
    {
        // A subassembly can leave its stand only once the stand's production taps reach the number
        // needed.
        return standInWhichSubassemblyIs.subassembly != null && standInWhichSubassemblyIs.productionTaps >= standInWhichSubassemblyIs.productionTapsNeeded;
    }

    private void ShowQualityControlStand()
    {
        foreach (Transform child in qualityControl.transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    private void CheckForErrorInBuildingOfProductionLine()
    {
        // If saved stands remain hidden but none is available, nothing could be built next, so the
        // first hidden entry in the dictionary's enumeration order is made available.
        if (System.Linq.Enumerable.Any(data.stands, delegate (KeyValuePair<int, StandData> entry)
        {
            return entry.Value.state == StandState.Hidden;
        }) && !System.Linq.Enumerable.Any(data.stands, delegate (KeyValuePair<int, StandData> entry)
        {
            return entry.Value.state == StandState.Available;
        }))
        {
            System.Linq.Enumerable.First(data.stands, delegate (KeyValuePair<int, StandData> entry)
            {
                return entry.Value.state == StandState.Hidden;
            }).Value.state = StandState.Available;
        }
    }

    /// <summary>
    /// Delays enabling tutorials by the given seconds after Start.
    /// </summary>
    private IEnumerator UpdateCanShowTutorial(float delay)
    {
        yield return new WaitForSeconds(delay);
        canShowTutorial = true;
    }
}
