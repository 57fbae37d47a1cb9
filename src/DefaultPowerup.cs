/*
 * Runs one powerup's show-and-hide cycle in a Unity scene. Prepare activates the object and starts
 * a coroutine that waits a random timeout. Show then loads the animation prefab, places it at a
 * spawn point and starts a timer. A click while displayed hides it at once and calls
 * OnActivateBonus. A timeout instead hides it and raises "powerupHidden" with powerupName.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Default powerup class.
/// </summary>
public class DefaultPowerup : Powerup
{
    /// <summary>
    /// Powerup is currently displayed.
    /// </summary>
    bool isDisplayed = false;
    /// <summary>
    /// Powerup was activated by player.
    /// </summary>
    bool wasActivatedByPlayer = false;

    public DefaultPowerup()
    {

    }

    protected override void SetRandomPosition()
    {
        var index = Random.Range(0, spawnPoints.Count);
        var randomPoint = spawnPoints[index];

        // While the tutorial assistant is visible, a RoePowerup never takes spawn point 0; it
        // re-rolls by recursion.
        if (Tutorial.Instance.assistantIsVisible && this is RoePowerup && index == 0)
        {
            SetRandomPosition();
        }
        else
        {
            transform.position = randomPoint.position;
        }
    }

    protected override IEnumerator WaitToShow()
    {
        var time = RandomizeTimeout();

        if (this is GnomePowerup)
        {
            // Scales the gnome wait by the upgrade value, e.g. 20 s times 0.5 gives 10 s.
            time = time * QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.Gnome, false, true);
        }

        yield return new WaitForSeconds(time);

        // Only a plane that is not already one of a group may hand Show to the controller for a
        // multi-plane display.
        var canShowMany = this is PlanePowerup && !(this as PlanePowerup).isOneOfManyPlanes && PowerupsController.Instance.CanShowManyPlanesCoroutine();

        if (canShowMany)
            StartCoroutine(PowerupsController.Instance.ShowManyPlanes(Show));
        else
            Show();
    }

    public override void Prepare()
    {
        showRoutine = WaitToShow();
        gameObject.SetActive(true);

        StartCoroutine(showRoutine);
    }

    /// <summary>
    /// Powerup clicked in gameplay.
    /// </summary>
    public void OnPowerupClick()
    {
        // Makes a click count at most once, and only while displayed.
        if (!isDisplayed || wasActivatedByPlayer)
            return;

        wasActivatedByPlayer = true;
        OnAboutToHide();
        OnActivateBonus();
    }

    protected override float RandomizeTimeout()
    {
        // Planes inside a group keep their normal frequency range even in testing mode.
        return PowerupsController.isTestingMode && !(this is PlanePowerup && (this as PlanePowerup).isOneOfManyPlanes) ? PowerupsController.GetRandomTestingTimeout() : Random.Range(frequencyMin, frequencyMax);
    }

    protected override void PrepareNext()
    {
        EventManager.TriggerEvent<string>("powerupHidden", powerupName);
    }

    protected override void UnloadAnimation()
    {
        Destroy(powerupObject);
    }

    protected override void Show()
    {
        LoadAnimation();
        SetRandomPosition();

        isDisplayed = true;

        hideRoutine = WaitToHide();
        StartCoroutine(hideRoutine);

        if (this is PlanePowerup)
        {
            Sounds.Instance.PlaySound(SoundName.PlanePowerUp);
        }
        else if (this is GnomePowerup)
        {
            Sounds.Instance.PlaySound(SoundName.GnomePowerup);
        }
    }

    protected override void LoadAnimation()
    {
        UnloadAnimation();

        // Any earlier instance is destroyed first, so one animation child exists at a time.
        powerupObject = Instantiate(Resources.Load("Animations/" + powerupName), transform) as GameObject;
    }

    protected override IEnumerator WaitToHide()
    {
        yield return new WaitForSeconds(displayDuration);

        Hide();
        // The "powerupHidden" event is raised only on timeout; a click hides without it.
        PrepareNext();
    }

    protected override void Hide()
    {
        isDisplayed = false;
        // Stops the timer so that a click-triggered hide is not followed by a second hide.
        StopCoroutine(hideRoutine);

        UnloadAnimation();

        transform.position = PowerupsController.initialPosition;

        gameObject.SetActive(false);

        // OnHidden runs before wasActivatedByPlayer is cleared, so it can tell a click from a
        // timeout.
        OnHidden();
        wasActivatedByPlayer = false;
    }

    protected override void OnAboutToHide()
    {
        Hide();
    }

    protected override void OnActivateBonus()
    {

    }

    protected override void OnHidden()
    {

    }

    public bool WasActivatedByPlayer()
    {
        return wasActivatedByPlayer;
    }
}
