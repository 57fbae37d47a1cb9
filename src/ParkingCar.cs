/*
 * Unity component for one parking car: it holds the car's saved data and drives it through
 * waypoints. Move sets the state to Moving and places the car on its target, then
 * ArrivedToWaypoint picks what happens next. On an away waypoint, a car sold to the merchant plays
 * its disappear and sell animations. On a parking spot the car parks, unless it is moving away.
 * Anywhere else it turns Ready and goes back to ParkingDriver for the next step. The read-only car
 * properties read straight from data, so state changes are made through data.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents parking car, with it's attached data and behaviour.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ParkingCar : MonoBehaviour
{
    #region Properties

    public float speed = 1.55555f;

    /// <summary>
    /// Data that is saved to file.
    /// </summary>
    [HideInInspector]
    public ParkingCarData data = new ParkingCarData();

    [HideInInspector]
    public Waypoint sourceWaypoint = null;

    [HideInInspector]
    public Waypoint targetWaypoint = null;

    [HideInInspector]
    public Waypoint parkingSpot = null;

    [HideInInspector]
    public bool soldToMerchant = false;
    public SpriteRenderer graphics;

    /// <summary>
    /// Animator parameter hashes are computed once per instance, so triggering an animation does no
    /// string lookup.
    /// </summary>
    int animDisappearHash = Animator.StringToHash("Disappear");
    int animSellHash = Animator.StringToHash("Sell");
    int animFallToBoxHash = Animator.StringToHash("Fall");
    Animator animator;

    #endregion Properties

    #region Car Properties

    /// <summary>
    /// These properties have no setters and read data on every access, so a change to a data field
    /// shows here at once.
    /// </summary>
    [HideInInspector]
    public int id => data.id;
    [HideInInspector]
    public int typeId => data.typeId;
    [HideInInspector]
    public long price => data.price;
    [HideInInspector]
    public bool isMovingAway => data.isMovingAway;
    [HideInInspector]
    public float sellingTime => data.sellingTime;
    [HideInInspector]
    public ParkingCarState state => data.state;

    ParkingCarRotateDirection rotateDirection => data.rotateDirection;

    /// <summary>
    /// Looks up the Animator on first use and caches it; RequireComponent keeps the component on
    /// the object.
    /// </summary>
    Animator CarAnimator
    {
        get
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            return animator;
        }
    }

    #endregion Car Properties

    /// <summary>
    /// Re-sorting here makes the car draw at the depth of the waypoint it is heading to.
    /// </summary>
    internal void SetNextWaypoint(Waypoint nextWaypoint)
    {
        targetWaypoint = nextWaypoint;
        UpdateSortingOrder();
    }

    /// <summary>
    /// The spot must not be null, because spot.id is read straight away. For an underground spot,
    /// the fall animation triggers 10.42 seconds later through a coroutine.
    /// </summary>
    public void SetParkingSpot(Waypoint spot)
    {
        parkingSpot = spot;
        data.parkingSpotId = spot.id;

        if (parkingSpot.isUndergroundParkingSpot)
        {
            StartCoroutine(FallToTheBox());
        }
    }

    public void Move()
    {
        data.state = ParkingCarState.Moving;

        // The car jumps to the waypoint with no motion in between; for an away waypoint it keeps
        // its current position.
        if (targetWaypoint.IsAwayWaypoint() == false)
        {
            gameObject.transform.position = targetWaypoint.transform.position;
        }

        ArrivedToWaypoint();
    }

    public void FinishSellProcess()
    {
        Singleton<CookieSeller>.Instance.Pack();

        gameObject.transform.position = targetWaypoint.transform.position;
        CarAnimator.SetBool(animSellHash, true);
    }

    /// <summary>
    /// Every arrival, away waypoints included, records the time on the waypoint. Any exception is
    /// caught and sent to Crashlytics under the type name NullReferenceException, and the method
    /// then returns normally.
    /// </summary>
    public void ArrivedToWaypoint()
    {
        try
        {
            targetWaypoint.lastDateTimeCarWasHere = System.DateTime.UtcNow;

            if (targetWaypoint.IsAwayWaypoint())
            {
                if (soldToMerchant)
                {
                    CarAnimator.SetTrigger(animDisappearHash);
                    CarAnimator.SetBool(animSellHash, true);
                }
            }
            else if (targetWaypoint.isParkingSpot && !isMovingAway)
            {
                // Parking spot reached.
                sourceWaypoint = targetWaypoint;
                // Once the target is null, UpdateSortingOrder falls back to the parking spot's
                // sorting index.
                targetWaypoint = null;

                data.state = ParkingCarState.Parked;
                CarWasParked();
            }
            else // Spot is not reached. Car is in movement forward to the parking spot or away from the parking spot.
            {
                sourceWaypoint = targetWaypoint;
                targetWaypoint = null;

                data.state = ParkingCarState.Ready;
                // The Ready state set just above is one of the states IsReadyToMove accepts.
                Singleton<ParkingDriver>.Instance.MoveParkingCar(this, true);
            }
        }
        catch (System.Exception ex)
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException(ex.Message, "NullReferenceException", ex.StackTrace);
        }
    }

    /// <summary>
    /// Runs only after the state is Parked. It refreshes the full-parking label, starts selling the
    /// next car, saves the parking data and offers the car-parked tutorial step.
    /// </summary>
    private void CarWasParked()
    {
        Singleton<Parking>.Instance.appearance.UpdateParkingIsFullLabel();
        Singleton<CarSeller>.Instance.StartSellingNextCar();
        Singleton<Player>.Instance.SaveParking(Singleton<Parking>.Instance.data);
        Singleton<Tutorial>.Instance.TryToShow(TutorialStep.CarParked, null, 0f);
    }

    public void SellAnimation()
    {
        CarAnimator.SetTrigger(animDisappearHash);
    }

    #region Falling To The Parking Box

    public IEnumerator FallToTheBox()
    {
        yield return new WaitForSeconds(10.42f);
        CarAnimator.SetTrigger(animFallToBoxHash);
    }

    #endregion Falling To The Parking Box

    #region Service

    /// <summary>
    /// Returns a boxed int. Init gives 1, Ready 2 and WaitingToLeave 3; any other car that is
    /// moving away gives 4, and the rest give 0. The state checks run first, so a Ready car that is
    /// moving away gives 2.
    /// </summary>
    public object MovingPriority()
    {
        if (state == ParkingCarState.Init)
        {
            return 1;
        }
        else if (state == ParkingCarState.Ready)
        {
            return 2;
        }
        else if (state == ParkingCarState.WaitingToLeave)
        {
            return 3;
        }
        else if (isMovingAway)
        {
            return 4;
        }
    
        return 0;
    }

    public bool IsReadyToMove()
    {
        // These are the three states that give MovingPriority values 1 to 3.
        return state == ParkingCarState.Init || state == ParkingCarState.Ready || state == ParkingCarState.WaitingToLeave;
    }

    #endregion Service

    private void Start()
    {
        UpdateSprite();
    }

    private void UpdateSortingOrder()
    {
        // Uses the target's sortingIndex, or the parking spot's when there is no target. For
        // example, index 5 gives order 15, which is also stored in data. If both are null this
        // line throws.
        int priority = (targetWaypoint ?? parkingSpot).sortingIndex;
        int order = 10 + priority;
        graphics.sortingOrder = order;
        data.sortingOrder = order;
    }

    public void ShowCashAnimation()
    {
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        // The seller's value replaces data.price before it is paid, so the amount paid, animated
        // and shown is the recomputed one.
        data.price = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(price);
        Player.AddMoney(price, 0f);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(price, PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(transform.position), CurrencyAnimType.Money, CanvasType.BelowUI);
        TMPro.TextMeshProUGUI cashAmount = transform.Find("Canvas/Text").GetComponent<TMPro.TextMeshProUGUI>();
        cashAmount.text = DisplayedAmount.GetDisplayedAmount(price);
    }

    public void UpdateSprite()
    {
        // Takes every second sprite in Sprites/Cars, for example typeId 3 gives index 6. The
        // folder is loaded again on every call.
        int frameNumber = typeId * 2;
        var carSprites = Resources.LoadAll<Sprite>("Sprites/Cars");
        graphics.sprite = carSprites[frameNumber];
    }

    public void RemoveCarFromParking()
    {
        Singleton<Parking>.Instance.RemoveCar(this);
    }

    private void RotateCar(Vector3 targetPosition)
    {
        ParkingCarRotateDirection newRotateDirection = GetRotateDirection(targetPosition);
        if (rotateDirection == newRotateDirection)
        {
            return;
        }

        data.rotateDirection = newRotateDirection;
        UpdateSprite();
    }

    #region Right Rotations

    private ParkingCarRotateDirection GetRotateDirection(Vector3 targetPosition)
    {
        // A car waiting to leave always faces Down. Otherwise, for a target further right, a lower
        // target gives Right and any other gives Up; a target at the same x or to the left gives
        // Down. For example, a car at (0,0) with a target at (2,-1) gets Right.
        if (state == ParkingCarState.WaitingToLeave)
        {
            return ParkingCarRotateDirection.Down;
        }

        if (transform.position.x - targetPosition.x < 0)
        {
            if (transform.position.y - targetPosition.y > 0)
            {
                return ParkingCarRotateDirection.Right;
            }
            else
            {
                return ParkingCarRotateDirection.Up;
            }
        }

        return ParkingCarRotateDirection.Down;
    }

    #endregion Right Rotations

    public int GetParkingSpotNumber()
    {
        // Returns -1 when no parking spot is assigned.
        return parkingSpot == null ? -1 : parkingSpot.GetParkingSpotNumber();
    }
}
