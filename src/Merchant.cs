/*
 * Schedules a merchant animation in game time and keeps the schedule in the player's merchant
 * data. Start reuses the stored appearance date, or picks a first one. A coroutine then checks
 * once a minute whether that date has passed, no animation is showing and enough cars are parked,
 * and if so shows the animation. Clicking the animation opens the merchant panel. Hide removes the
 * animation and picks a new date. Removing cars can take the animation away again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Merchant : Singleton<Merchant>
{
    GameObject MerchantAnimation = null;

    [SerializeField]
    int neededParkingCars = 5;
    [SerializeField]
    float minDelayTimeMinutes = 5;
    [SerializeField]
    float maxDelayTimeMinutes = 15;
    [SerializeField]
    double delayIfCarWasRemovedMinutes = 1;
    const float delayUntilMechantAppears = 60;
    public MerchantData data;

    void Start()
    {
        // Every schedule change edits this object and passes it to Player.SaveMerchant.
        data = Player.Instance.merchantData;
        if (dateWasSelected == false)
        {
            // The flag is set before the save below, so it is stored with the first date and later
            // starts keep the stored date.
            data.dateWasSelected = true;
            SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
        }
        StartCoroutine(ShowCoroutine());
    }


    IEnumerator ShowCoroutine()
    {
        while (true)
        {
            // Checks happen only every 60 seconds of scaled time, so the merchant can appear up to
            // a minute after its date.
            yield return new WaitForSeconds(delayUntilMechantAppears);
            if (IsItTimeToDisplay() && AnimationIsVisible() == false && IsEnoughParkingCars())
            {
                ShowAnimation();
            }
        }
    }


    bool IsItTimeToDisplay()
    {
        return nextDateTimeOfAppearance < Player.Instance.dateTime;
    }

    public bool AnimationIsVisible()
    {
        return MerchantAnimation != null;
    }

    bool IsEnoughParkingCars()
    {
        return Parking.Instance.data.parkingCars.Count >= neededParkingCars;
    }


    DateTime GetNextDateTimeOfAppearance()
    {
        // The random delay in minutes is scaled by the player's acceleration. For example, a range
        // result of 10 with acceleration 3 lands 30 minutes after the player's current dateTime.
        return Player.Instance.dateTime.AddMinutes(Random.Range(minDelayTimeMinutes, maxDelayTimeMinutes) * Player.Instance.acceleration);
    }

    public void OnCarWasRemoved()
    {
        if (IsEnoughParkingCars() == false && AnimationIsVisible())
        {
            DestroyAnimation();
            // The existing date is pushed back by one minute times acceleration instead of drawing
            // a new random delay.
            SetNextDateTimeOfAppearance(nextDateTimeOfAppearance.AddMinutes(delayIfCarWasRemovedMinutes * Player.Instance.acceleration));
        }
    }

    void DestroyAnimation()
    {
        Destroy(MerchantAnimation);
        MerchantAnimation = null;
    }

    public void Hide()
    {
        DestroyAnimation();
        // Subtracting the position from itself zeroes it, which undoes the 70-unit shift from
        // MoveAnimationToTheRight.
        transform.localPosition -= transform.localPosition;
        SetNextDateTimeOfAppearance(GetNextDateTimeOfAppearance());
    }

    void ShowAnimation()
    {
        MerchantAnimation = (GameObject)Instantiate(Resources.Load("Animations/Mechant animation"), transform);
        foreach (Transform child in MerchantAnimation.transform)
        {
            // Each direct child of the loaded animation needs a Button, and each one is wired to
            // open the panel.
            child.gameObject.GetComponent<Button>().onClick.AddListener((ShowPanel));
        }
        Sounds.Instance.PlaySound(SoundName.Merchant);
    }

    public void ShowPanel()
    {
        try
        {
            if (PanelManager.Instance.IsPanelVisible(Panel.Merchant) == false)
            {
                MoveAnimationToTheRight();
                MerchantPanel.Instance.ShowPanel();
            }
        }
        catch
        {
            // Any exception while opening the panel removes the animation and reports the parking
            // cars problem. The date is left as it is.
            DestroyAnimation();
            ReportProblem.Instance.ReportKnownProblem(Problem.ParkingCars);
        }
    }

    bool dateWasSelected
    {
        get { return data.dateWasSelected; }
    }

    DateTime nextDateTimeOfAppearance
    {
        get { return data.nextDateTimeOfAppearance; }
    }

    void SetNextDateTimeOfAppearance(DateTime dateTime)
    {
        data.nextDateTimeOfAppearance = dateTime;
        Player.Instance.SaveMerchant(data);
    }

    public void MoveAnimationToTheRight()
    {
        transform.localPosition += new Vector3(70, 0, 0);
    }
}
