/*
 * Drives one subassembly sprite along a fixed list of waypoints and decides at each arrival
 * whether it passes through, waits at a stand, goes to quality control, is sold, or is removed.
 * MoveToNextWaypoint advances the target index and starts the Move coroutine. Move either calls
 * MoveToNextWaypoint again or hands the subassembly to a Stand. The stand later calls
 * UpgradeCompleted, which either waits for the player or advances. All lasting state lives in
 * data, reached through read-only properties, and is saved through Player after moves and state
 * changes.
 */
using Fabric.Crashlytics;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.OfflineIncome;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Subassembly : MonoBehaviour
{
    /// <summary>
    /// Holds every saved value for this subassembly; the properties below only read it, and writes
    /// go straight to data.
    /// </summary>
    [HideInInspector]
    public SubassemblyData data = new SubassemblyData();

    /// <summary>
    /// Move reads waypoints[targetWaypoint] before checking NoMoreWaypoints, so this list needs
    /// entries for indices 0 through 10.
    /// </summary>
    public List<Transform> waypoints;

    /// <summary>
    /// Indexed by targetWaypoint - 1 in UpdateAppearanceFullUpgrade, so flipXFullCarUpgrade must
    /// have at least as many entries as this list.
    /// </summary>
    public List<Sprite> spritesFullCarUpgrade;
    //Flip when arrow should have opposite direction than specific sprite
    public List<bool> flipXFullCarUpgrade;
    /// <summary>
    /// Indexed by upgradeLevel - 1, so level 1 picks element 0.
    /// </summary>
    public List<Sprite> spritesWhenStandWasSkipped;
    public float speed;

    public SpriteRenderer spriteRenderer;

    private TextMeshProUGUI tmpTextPrice;

    void Start()
    {
        // ShowPrice and DisappearSubassembly both use this text, so it must be found before either
        // runs.
        tmpTextPrice = transform.Find("Canvas/Text").gameObject.GetComponent<TextMeshProUGUI>();
    }

    private void ShowPrice(long price)
    {
        tmpTextPrice.text = DisplayedAmount.GetDisplayedAmount(price);
    }

    #region Data Functions

    [HideInInspector]
    public SubassemblyState state { get { return data.state; } }

    [HideInInspector]
    public int upgradeLevel { get { return data.upgradeLevel; } }

    public int idealPoints { get { return data.idealPoints; } }

    private long priceOfMaterials { get { return data.priceOfMaterials; } }

    private bool skipRestOfStands { get { return data.skipRestOfStands; } }

    private int targetWaypoint { get { return data.targetWaypoint; } }

    #endregion

    /// <summary>
    /// The coroutine speed is the base speed times the offline time scale, the production-line
    /// quick upgrade and the speed bonus; for example 2 * 1 * 1.5 * 1 moves 3 units per second.
    /// </summary>
    public void MoveToNextWaypoint(bool speedUp)
    {
        spriteRenderer.enabled = true;

        // The index must advance before Move starts, because Move picks its destination from
        // targetWaypoint.
        data.targetWaypoint++;
        StartCoroutine(Move(speed * OfflineIncomeManager.timeScale * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType
            .ProductionLine, true) * Singleton<Bonuses>.Instance.GetProductionLineSpeed(), speedUp));

        Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
    }

    //Speed up subassemblies that were upgraded
    //It could be passed two times to UpgradeCompleted
    public bool UpgradeCompleted(bool tapped, long priceOfMaterial)
    {
        // Ideal points grow only on player taps and never exceed numberOfStands.
        if (tapped && data.idealPoints < Singleton<ProductionController>.Instance.numberOfStands) data.idealPoints++;
        bool shouldSkipStand = false;
        data.priceOfMaterials += priceOfMaterial;

        // Advances when it sits at waypoint 8 and quality control is empty, or when the stand at
        // index upgradeLevel is Ready; otherwise, at waypoint 8 nothing happens and it keeps
        // waiting.
        if ((NextStandIsFinal() && Singleton<QualityControlStand>.Instance.IsEmpty()) || NextStandIsReady())
        {
            // Reaching waypoint 8 counts one built car toward the achievement.
            if (NextStandIsFinal()) Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.BuildCar);

            shouldSkipStand = true;
            MoveToNextWaypoint(false);
        }
        else if (!NextStandIsFinal())
        {
            // It waits for the player when the next stand is built and either has materials or
            // some later stand is in Production; in every other case it sets skipRestOfStands for
            // good and moves on.
            if (NextStandWasBuilt() && (NextStandHasMaterials() || !RestOfStandsIsEmpty()))
            {
                //Do nothing - wait for click on this by player
            }
            else
            {
                shouldSkipStand = true;
                data.skipRestOfStands = true;
                MoveToNextWaypoint(false);
            }
        }

        return shouldSkipStand;
    }

    #region Waypoints Info

    private bool CurrentWaypointIsFirstTurn()
    {
        return targetWaypoint == 2;
    }

    private bool CurrentWaypointIsFirstStand()
    {
        return targetWaypoint == 1;
    }

    private bool CurrentWaypointIsSecondTurn()
    {
        return targetWaypoint == 5;
    }

    private bool CurrentWaypointIsThirdTurn()
    {
        return targetWaypoint == 7;
    }

    private bool CurrentWaypointIsFourthStand()
    {
        return targetWaypoint == 6;
    }

    /// <summary>
    /// Waypoints 2, 5 and 7 are turns, 1, 3, 4, 6 and 8 are stands, 9 is quality control and 10 is
    /// the end.
    /// </summary>
    private bool WaypointIsNotStand()
    {
        return CurrentWaypointIsFirstTurn() || CurrentWaypointIsSecondTurn() || CurrentWaypointIsThirdTurn();
    }

    private bool CurrentWaypointIsFinalStand()
    {
        return targetWaypoint == 8;
    }

    private bool CurrentWaypointIsQualityControl()
    {
        return targetWaypoint == 9;
    }

    private bool NoMoreWaypoints()
    {
        return targetWaypoint == 10;
    }
    #endregion

    /// <summary>
    /// Fades the price text and the sprite to zero alpha over one second; the object is destroyed
    /// only when the sprite fade completes.
    /// </summary>
    private void DisappearSubassembly()
    {
        float speed = 1f;
        tmpTextPrice.DOColor(new Color(tmpTextPrice.color.r, tmpTextPrice.color.g, tmpTextPrice.color.b, 0),
            speed);
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), speed)
            .OnComplete(DestroySubassembly);
    }

    private void DestroySubassembly()
    {
        Destroy(gameObject);
        // Unity defers Destroy to the end of the frame, so this still runs; skipped subassemblies
        // leave no parking car.
        if (!skipRestOfStands) Singleton<Parking>.Instance.CreateParkingCar(this);
    }

    #region Move

    IEnumerator Move(float speed, bool speedUp)
    {
        Vector3 waypointPos = waypoints[targetWaypoint].position;
        // Speeding up snaps to the waypoint, so the loop below ends at once and the state is not
        // set to Moving.
        if (speedUp) transform.position = waypointPos;
        else data.state = SubassemblyState.Moving;

        while (transform.position != waypointPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, waypointPos, speed * Time.deltaTime);
            yield return null;
        }

        // At waypoint 10 the data leaves the saved list before the fade starts, so a reload will
        // not restore it.
        if (NoMoreWaypoints())
        {
            Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
            Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
            DisappearSubassembly();
            Singleton<Bankruptcy>.Instance.OnMoneyAmountChanged();
        }
        else if (WaypointIsNotStand() || skipRestOfStands)
        {
            // Without skipping only turns reach here, and each uses the full-upgrade sprite. While
            // skipping, the first turn also uses it, the second and third use the skipped-stand
            // sprites, and stand waypoints keep their sprite.
            if (!skipRestOfStands || CurrentWaypointIsFirstTurn())
            {
                UpdateAppearanceFullUpgrade();
            }
            else if (CurrentWaypointIsSecondTurn() || (CurrentWaypointIsThirdTurn()))
            {
                UpdateAppearanceWhenStandWasSkipped();
            }

            if (CurrentWaypointIsFinalStand() && skipRestOfStands)
            {
                // A skipped subassembly is sold at the final stand for ten times its price before
                // CarSeller adjusts it; for example, a price of 50 becomes 500 first.
                long priceFinalPrice = data.GetPrice() * 10;
                Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                priceFinalPrice = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(priceFinalPrice);

                Player.AddMoney(priceFinalPrice);
                data.wasPaid = true;
                ShowPrice(priceFinalPrice);

                Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(priceFinalPrice,
                    PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(transform.position),
                    CurrencyAnimType.Money, CanvasType.BelowUI);
            }
            // Turns and skipped stands always chain straight into the next move, so a skipped
            // subassembly never stops at a stand.
            MoveToNextWaypoint(false);
        }
        else if (CurrentWaypointIsQualityControl())
        {
            //Send subassembly for quality control process
            StartCoroutine(Singleton<QualityControlStand>.Instance.StartWork(this));
        }
        else
        {
            //Subassembly goes to any stand
            Stand nextStand = GetStand();
            // If the stand is free the subassembly hands over to it. If not, it is sold at plain
            // GetPrice and destroyed at once, with no fade and no parking car.
            if (nextStand.subassembly == null)
            {
                GetStand().SubassemblyArrived(this, speedUp);
                // Upgrading is set after SubassemblyArrived, so it replaces any state set during
                // that call.
                data.state = SubassemblyState.Upgrading;
                Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
            }
            else //Nowhere to go - sell this subassembly
            {
                Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
                Player.AddMoney(data.GetPrice());
                Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
                Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
                Destroy(gameObject);
            }
        }
    }

    #endregion

    //full upgrade
    public void UpdateSavedAppearanceFullUpgrade()
    {
        // Restores the sprite from the saved upgradeLevel. Level 1 uses element 0 and flips unless
        // still at the first stand; levels 2, 3 and 4 use elements 2, 3 and 5; any other level
        // leaves the sprite unchanged.
        if (upgradeLevel == 1)
        {
            spriteRenderer.sprite = spritesFullCarUpgrade[0];
            if (!CurrentWaypointIsFirstStand())
            {
                spriteRenderer.flipX = true;
            }
        }
        else if (upgradeLevel == 2)
        {
            spriteRenderer.sprite = spritesFullCarUpgrade[2];
        }
        else if (upgradeLevel == 3)
        {
            spriteRenderer.sprite = spritesFullCarUpgrade[3];
        }
        else if (upgradeLevel == 4)
        {
            spriteRenderer.sprite = spritesFullCarUpgrade[5];
            if (CurrentWaypointIsFourthStand())
            {
                spriteRenderer.flipX = true;
            }
        }
    }

    public void UpdateAppearanceFullUpgrade()
    {
        // Waypoint 2 shows element 1. One step past the end of the list shows the car sprite
        // flipped, and any later waypoint changes nothing.
        if (targetWaypoint - 1 < spritesFullCarUpgrade.Count)
        {
            spriteRenderer.sprite = spritesFullCarUpgrade[targetWaypoint - 1];
            spriteRenderer.flipX = flipXFullCarUpgrade[targetWaypoint - 1];
        }
        else if (targetWaypoint - 1 == spritesFullCarUpgrade.Count)
        {
            spriteRenderer.sprite = GetCarSprite();
            spriteRenderer.flipX = true;
        }
    }

    //Update appearance after skipping stand - moving from first stand and going to second start is an exception
    private void UpdateAppearanceWhenStandWasSkipped()
    {
        // An out-of-range upgradeLevel is reported to Crashlytics with the level attached instead
        // of throwing, and the sprite stays unchanged.
        try
        {
            spriteRenderer.sprite = spritesWhenStandWasSkipped[upgradeLevel - 1];
            if (CurrentWaypointIsSecondTurn())
            {
                spriteRenderer.flipX = true;
            }
            else if (CurrentWaypointIsThirdTurn())
            {
                spriteRenderer.flipX = false;
            }
        }
        catch (Exception e)
        {
            Crashlytics.RecordCustomException(e.Message, "Upgrade level: " + upgradeLevel, e.StackTrace);
        }
    }

    #region Get Upgrade Sprite

    public Sprite GetCarSprite()
    {
        // Loads all car sprites on every call; car id 3 picks element 6.
        var carAssets = Resources.LoadAll<Sprite>("Sprites/Cars");
        int spriteIndex = carInformation.id * 2;
        return carAssets[spriteIndex];
    }

    #endregion

    #region Get Car Stands

    /// <summary>
    /// Maps stand waypoints 1, 3, 4 and 6 to stands 0 to 3; waypoint 8 and any other index fall to
    /// stand 4.
    /// </summary>
    public Stand GetStand()
    {
        switch (targetWaypoint)
        {
            case 1:
                return Singleton<ProductionController>.Instance.stands[0];
            case 3:
                return Singleton<ProductionController>.Instance.stands[1];
            case 4:
                return Singleton<ProductionController>.Instance.stands[2];
            case 6:
                return Singleton<ProductionController>.Instance.stands[3];
            default:
                return Singleton<ProductionController>.Instance.stands[4];
        }
    }

    #endregion

    #region NextStand status

    private bool NextStandIsFinal()
    {
        return targetWaypoint == 8;
    }

    private bool NextStandWasBuilt()
    {
        // The bounds check makes a missing stand count as not built. A stand counts as built in
        // any state except Available or Building.
        if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count) return false;
        var stand = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;

        return (stand != StandState.Available) &&
               (stand != StandState.Building);
    }

    private bool NextStandIsReady()
    {
        if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count) return false;
        var stand = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;
        
        return stand == StandState.Ready;
    }

    private bool NextStandHasMaterials()
    {
        // Has no bounds check of its own; UpgradeCompleted reaches it only after NextStandWasBuilt
        // has passed for the same index.
        return Singleton<ProductionController>.Instance.stands[upgradeLevel].state != StandState.NoMaterials;
    }

    private bool RestOfStandsIsEmpty()
    {
        // Scans from the next stand up to numberOfStands - 1, and any stand in Production makes
        // the rest non-empty.
        for (int i = upgradeLevel; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
            if (Singleton<ProductionController>.Instance.stands[i].state == StandState.Production)
                return false;
        return true;
    }

    #endregion

    [HideInInspector]
    public CarInformation carInformation { get { return data.carInformation; } }

    public int GetTapsNeeded()
    {
        // Convert.ToInt32 rounds a fractional product to the nearest integer with ties to even;
        // for example 10 * 0.75 = 7.5 gives 8.
        return Convert.ToInt32(data.carInformation.features[CarParams.Taps] * data.carInformation.AccelerationOfConstructionTime());
    }
}
