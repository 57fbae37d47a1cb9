/*
 * Tracks the player's era, read from the Player singleton's era data, and picks turn and road
 * sprites to match it on the frame after Start. TryToAddEra raises the era only when the lowest
 * production stand level and the storehouse level reach thresholds that grow with the current era,
 * then saves the new era through Player.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Era : Singleton<Era>
{
    public SpriteRenderer upperTurn;
    public SpriteRenderer lowerTurn;
    public SpriteRenderer storehouseRoad;
    public SpriteRenderer departureRoad;
    [HideInInspector]
    public int maxEra = 5;

    private EraData eraData;

    void Start()
    {
        eraData = Singleton<Player>.Instance.eraData;
        StartCoroutine(UpdateEraAppearanceInNextFrame());
    }

    int era
    {
        get => eraData.era;
    }

    IEnumerator UpdateEraAppearanceInNextFrame()
    {
        yield return null;
        UpdateEraAppearance();
    }

    void UpdateEraAppearance()
    {
        // Turn sprites are indexed by era minus one, floored at 0, so eras 0 and 1 both use index
        // 0 and era 3 uses index 2.
        int _Era = era > 1 ? era - 1 : 0;

        upperTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/upper/upper turn-0")[_Era];
        lowerTurn.sprite = Resources.LoadAll<Sprite>("Sprites/Turns/lower/lower turn-0")[_Era];

        // Road sprites are indexed by era itself and only change below maxEra, so at era 5 the
        // roads keep their current sprites.
        if (era < maxEra)
        {
            storehouseRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road storehouse-0")[era];
            departureRoad.sprite = Resources.LoadAll<Sprite>("Sprites/Roads/road departure-0")[era];
        }
    }

    public int GetEra() => era;

    public void AddEra()
    {
        eraData.era++;
        Singleton<Player>.Instance.SaveEra(eraData);
    }

    public void TryToAddEra()
    {
        int upgradeCultivationMultiplier = 5;
        int upgradeStorehouseMultiplier = 10;
        // Example at era 2: the lowest stand level must be at least 5*2-1 = 9, and the storehouse
        // level at least 10*2-1 = 19.
        if (era >= 1 && era < maxEra) if (GetMinStandUpgradeLevel() >= upgradeCultivationMultiplier * era - 1
            && Singleton<Storehouse>.Instance.level >= upgradeStorehouseMultiplier * era -1)
        {
            AddEra();
        }
    }

    int GetMinStandUpgradeLevel()
    {
        // Starting from the first stand's maxLevel caps the result at that value.
        int min = Singleton<ProductionController>.Instance.stands[0].maxLevel;
        foreach (var stand in Singleton<ProductionController>.Instance.stands)
        {
            if (stand.level < min)
                min = stand.level;
        }
        return min;
    }
}
