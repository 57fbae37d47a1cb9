/*
 * Runs two independent timed bonuses, kite and roe. Each one raises one of three static flags on
 * its powerup type while a countdown coroutine shows the time left on a panel. Prepare loads the
 * saved time left and powerup ids once per process, raises the flags again and restarts the
 * coroutines for bonuses that are still active. Each coroutine ticks every 0.2 seconds and saves
 * state on a throttle. When its time runs out, it clears its flags, hides its panel and triggers
 * "powerupHidden".
 */
using UnityEngine;
using TMPro;
using System;
using System.Collections;

public class PowerupBonuses : Singleton<PowerupBonuses> {

    /// <summary>
    /// Elapsed time since the last save must be strictly greater than this before
    /// AttemptToSavePowerupsState writes again.
    /// </summary>
    private const int SaveIntervalSeconds = 1;

    public Transform panelsContainer;

    public GameObject kitePanel;
    public GameObject roePanel;
    public TextMeshProUGUI kitePanelTimeLeft;
    public TextMeshProUGUI roePanelTimeLeft;

    /// <summary>
    /// Static and shared. Set to true by _LoadPowerupsState when saved time is positive and by each
    /// coroutine at start. Cleared by the Deactivate methods.
    /// </summary>
    public static bool kiteBonusIsActive = false;
    public static bool roeBonusIsActive = false;

    private PowerupInfoPanel powerupInfoPanel;

    /// <summary>
    /// Static, so saved values are read into the fields only on the first _LoadPowerupsState call.
    /// </summary>
    private static bool areBonusesPrepared = false;

    private float kiteBonusTimeLeft;
    private float roeBonusTimeLeft;
    private DateTime powerupsStateUpdatedTime;
    private DateTime lastKitePowerupUpdatedTime;
    private DateTime lastRoePowerupUpdatedTime;
    private string kitePowerupId;
    private string roePowerupId;
    /// <summary>
    /// Total seconds reported through AddOfflineTime. It only grows; it is never reset here.
    /// </summary>
    private float offlineTime;

    protected PowerupBonuses() { }

    public static void Prepare() {
        Instance._Prepare();
    }

    #region Public methods

    /// <summary>
    /// Adds to the stored value, so offline periods accumulate. It only affects
    /// countdowns through the difference from the value captured when each coroutine started.
    /// </summary>
    public void AddOfflineTime(int seconds) {
        offlineTime += seconds;
    }

    public void ActivateKiteBonus(KitePowerup powerup) {
        // set
        kitePowerupId = powerup.powerupId;
        var powerupType = powerup.kitePowerupType;
        // Replaces any time left rather than adding to it.
        kiteBonusTimeLeft = powerup.duration;

        // activate kite bonus
        if (powerupType == KitePowerupType.CheaperBuildingsUpgrade) {
            KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
        } else if (powerupType == KitePowerupType.CheaperRawMaterials) {
            KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
        } else if (powerupType == KitePowerupType.HigherTapPower) {
            KitePowerup.higherTapPowerPowerupIsOn = true;
        }
        StartCoroutine(KiteBonusCoroutine());
    }

    public void ActivateRoeBonus(RoePowerup powerup) {
        // set
        roePowerupId = powerup.powerupId;
        var powerupType = powerup.roePowerupType;
        roeBonusTimeLeft = powerup.duration;

        // activate roe bonus
        if (powerupType == RoePowerupType.FasterCarsProduction) {
            RoePowerup.fasterCarsProductionPowerupIsOn = true;
        } else if (powerupType == RoePowerupType.FasterCarsSelling) {
            RoePowerup.fasterCarsSellingPowerupIsOn = true;
        } else if (powerupType == RoePowerupType.MoreExpensiveCars) {
            RoePowerup.moreExpensiveCarsPowerupIsOn = true;
        }
        StartCoroutine(RoeBonusCoroutine());
    }

    public void ShowKiteInformationPanel() {
        // Empty until a kite bonus has been activated or loaded from a save.
        if (string.IsNullOrEmpty(kitePowerupId)) return;
        var powerup = PowerupsController.GetKitePowerupById(kitePowerupId);
        GetPowerupInfoPanel().Show(powerup);
    }

    public void ShowRoeInformationPanel() {
        if (string.IsNullOrEmpty(roePowerupId)) return;
        var powerup = PowerupsController.GetRoePowerupById(roePowerupId);
        GetPowerupInfoPanel().Show(powerup);
    }

    #endregion Public methods

    #region Private methods

    private void _Prepare() {
        // Resets the save throttle, so the first save waits a full interval after preparing.
        powerupsStateUpdatedTime = DateTime.UtcNow;
        _LoadPowerupsState();

        // run coroutines
        if (kiteBonusIsActive) StartCoroutine(KiteBonusCoroutine());
        if (roeBonusIsActive) StartCoroutine(RoeBonusCoroutine());
    }

    private void _LoadPowerupsState() {
        // don't load more than once
        if (areBonusesPrepared) return;

        // load
        kiteBonusTimeLeft = SaveGame.GetFloat("kiteBonusTimeLeft");
        roeBonusTimeLeft = SaveGame.GetFloat("roeBonusTimeLeft");

        // set
        kiteBonusIsActive = kiteBonusTimeLeft > 0;
        roeBonusIsActive = roeBonusTimeLeft > 0;

        // activate kite bonus?
        if (kiteBonusIsActive) {
            kitePowerupId = SaveGame.GetString("lastKitePowerupId");
            KitePowerup powerup = PowerupsController.GetKitePowerupById(kitePowerupId);

            // If the saved id no longer resolves to a powerup, no flag is raised. The bonus stays
            // marked active, so the coroutine still counts down and shows the panel.
            if (powerup != null) {
                // activate kite bonus
                if (powerup.kitePowerupType == KitePowerupType.CheaperBuildingsUpgrade) {
                    KitePowerup.cheaperBuildingsUpgradePowerupIsOn = true;
                } else if (powerup.kitePowerupType == KitePowerupType.CheaperRawMaterials) {
                    KitePowerup.cheaperRawMaterialsPowerupIsOn = true;
                } else if (powerup.kitePowerupType == KitePowerupType.HigherTapPower) {
                    KitePowerup.higherTapPowerPowerupIsOn = true;
                }
            }
        }

        // activate roe bonus?
        if (roeBonusIsActive) {
            roePowerupId = SaveGame.GetString("lastRoePowerupId");
            RoePowerup powerup = PowerupsController.GetRoePowerupById(roePowerupId);

            if (powerup != null) {
                // activate roe bonus
                if (powerup.roePowerupType == RoePowerupType.FasterCarsProduction) {
                    RoePowerup.fasterCarsProductionPowerupIsOn = true;
                } else if (powerup.roePowerupType == RoePowerupType.FasterCarsSelling) {
                    RoePowerup.fasterCarsSellingPowerupIsOn = true;
                } else if (powerup.roePowerupType == RoePowerupType.MoreExpensiveCars) {
                    RoePowerup.moreExpensiveCarsPowerupIsOn = true;
                }
            }
        }

        areBonusesPrepared = true;
    }

    /// <summary>
    /// Both times are always written. Ids are written only while their bonus is active, so a stored
    /// id can belong to an expired bonus. Its time left is then zero or below, so loading treats it
    /// as inactive.
    /// </summary>
    private void SavePowerupsState() {
        // save
        SaveGame.SaveFloat("kiteBonusTimeLeft", kiteBonusTimeLeft);
        SaveGame.SaveFloat("roeBonusTimeLeft", roeBonusTimeLeft);

        if (kiteBonusIsActive) {
            SaveGame.SaveString("lastKitePowerupId", kitePowerupId);
        }
        if (roeBonusIsActive) {
            SaveGame.SaveString("lastRoePowerupId", roePowerupId);
        }

        powerupsStateUpdatedTime = DateTime.UtcNow;
    }

    /// <summary>
    /// Returns whatever OnShowPowerupInfoPanel last stored. Whether a newly shown panel is stored
    /// before this returns depends on when PanelManager runs the callback.
    /// </summary>
    private PowerupInfoPanel GetPowerupInfoPanel() {
        if (!PanelManager.Instance.IsPanelVisible(Panel.PowerupInfo)) {
            PanelManager.Instance.ShowPanel(
                panelsContainer.gameObject, "", Background.SmallToMedium, Panel.PowerupInfo,
                true, Direction.Bottom,
                OnShowPowerupInfoPanel);
        }
        return powerupInfoPanel;
    }

    private void OnShowPowerupInfoPanel(GameObject panel) {
        powerupInfoPanel = panel.GetComponent<PowerupInfoPanel>();
    }

    private void UpdateBonusesPanelKite() {
        var time = TimeSpan.FromSeconds(kiteBonusTimeLeft);
        // Only the Minutes and Seconds components are shown, so hours drop out. For example, 125.4
        // s gives "2:05", but 3700 s gives "1:40". A slightly negative final value shows "0:00".
        kitePanelTimeLeft.text = time.Minutes + ":" + time.Seconds.ToString("00");
    }

    private void UpdateBonusesPanelRoe() {
        var time = TimeSpan.FromSeconds(roeBonusTimeLeft);
        roePanelTimeLeft.text = time.Minutes + ":" + time.Seconds.ToString("00");
    }

    private void AttemptToSavePowerupsState() {
        // save powerups state at most once per second
        if (DateTime.UtcNow - powerupsStateUpdatedTime > TimeSpan.FromSeconds(SaveIntervalSeconds)) {
            SavePowerupsState();
        }
    }

    /// <summary>
    /// All three kite flags are cleared, whichever one this bonus raised.
    /// </summary>
    private void DeactivateKiteBonus() {
        kiteBonusIsActive = false;
        KitePowerup.cheaperBuildingsUpgradePowerupIsOn = false;
        KitePowerup.cheaperRawMaterialsPowerupIsOn = false;
        KitePowerup.higherTapPowerPowerupIsOn = false;
        kitePanel.SetActive(false);

        EventManager.TriggerEvent("powerupHidden", "Kite");
    }

    private void DeactivateRoeBonus() {
        roeBonusIsActive = false;
        RoePowerup.fasterCarsProductionPowerupIsOn = false;
        RoePowerup.fasterCarsSellingPowerupIsOn = false;
        RoePowerup.moreExpensiveCarsPowerupIsOn = false;
        roePanel.SetActive(false);

        EventManager.TriggerEvent("powerupHidden", "Roe");
    }

    #endregion Private methods

    #region Coroutines

    IEnumerator KiteBonusCoroutine() {
        kiteBonusIsActive = true;
        kitePanel.SetActive(true);
        // The absolute game time at which the countdown ends. It is shifted by the offlineTime in
        // effect at start so that only later offline additions change the result.
        var date = Time.time + kiteBonusTimeLeft + offlineTime;

        while (kiteBonusTimeLeft > 0) {
            // Worked example: a bonus starts with 60 left and offlineTime 10, so date is t0 + 70.
            // At t0 + 5 the time left is 55. If AddOfflineTime(20) arrives at that point, it
            // becomes t0 + 70 − (t0 + 5) − 30 = 35.
            kiteBonusTimeLeft = date - Time.time - offlineTime;
            UpdateBonusesPanelKite();
            // State is saved at most once per interval, so a crash can lose up to that much
            // countdown progress.
            AttemptToSavePowerupsState();
            // The display and save check run five times a second, not every frame. The loop test
            // therefore sees a time left up to 0.2 s stale.
            yield return new WaitForSeconds(0.2f);
        }

        // Reached once time left is zero or below. Both flags, the panel and the event are handled
        // in DeactivateKiteBonus.
        DeactivateKiteBonus();
        kiteBonusIsActive = false;
    }

    IEnumerator RoeBonusCoroutine() {
        roeBonusIsActive = true;
        roePanel.SetActive(true);
        // Same end-time calculation as the kite coroutine, using the roe time left.
        var date = Time.time + roeBonusTimeLeft + offlineTime;

        while (roeBonusTimeLeft > 0) {
            // Recomputed from the fixed end time on each tick, not decremented, so timing drift of
            // WaitForSeconds does not add up.
            roeBonusTimeLeft = date - Time.time - offlineTime;
            UpdateBonusesPanelRoe();
            AttemptToSavePowerupsState();
            yield return new WaitForSeconds(0.2f);
        }

        // Clears all three roe flags, hides the roe panel and triggers "powerupHidden" with "Roe".
        DeactivateRoeBonus();
        roeBonusIsActive = false;
    }
    #endregion Coroutines
}
