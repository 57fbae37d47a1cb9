/*
 * Works out and applies the income and timer progress earned while the game was closed or paused.
 * Start hides the listed objects and waits one frame. StartInNextFrame then reads the offline
 * seconds, advances short building and upgrade timers, and, past a 30-second total, shows the
 * income panel and credits the time. OnApplicationPause measures the time spent in the background
 * and reloads the game scene to run the same path again. The uncollected income and its
 * accumulated seconds persist through Player until OnIncomePanelWasClosed clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line.OfflineIncome;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Production_line
{
    public class OfflineIncomeManager : Singleton<OfflineIncomeManager>
    {
        public List<GameObject> hiddenGameObjects;
        /// <summary>
        /// Set from the offline seconds at each start, before they are credited.
        /// </summary>
        public int lastSecondsOffline { get; private set; }

        private const float secondsBeforeStartSpeedUp = 3.3614018f;
        private const int permissionForChangeRealTimerToOfflineTimer = 1;

        public static int timeScale = permissionForChangeRealTimerToOfflineTimer;

        private const int minSecondsBeforeSimulationStart = 1000;

        private const float lengthOfSpeedUp = 743.7f;
        private const float addedTimeAfterSpeedUp = 2.5f;
        private const int requiredFactorForPanel = 30;

        private ulong offlinePerSecond;
        private int offlineTimeInMs;
        private int offlineTimeInBonusToOfflineIncome;
        private int additionalOfflineTimeInMs;

        private long offlineIncome;

        private bool withCollect;

        /// <summary>
        /// Static, so the seconds measured on resume survive the scene reload that
        /// OnApplicationPause triggers; StartInNextFrame reads it and then resets it to 0.
        /// </summary>
        private static int showInfo;

        /// <summary>
        /// Time the app was sent to the background; OnApplicationPause measures the offline gap
        /// from it.
        /// </summary>
        private DateTime endDate = DateTime.UtcNow;

        private OfflineIncomeManagerData offlineIncomeManagerData;

        #region OfflineIncomePanel
        public void OnOfflineIncomeWasCalculated(ulong firstPrice, ulong minPrice)
        {
            // withCollect is never reset here, so the income and the time are credited at most
            // once per instance.
            if (withCollect)
            {
                return;
            }
            else
            {
                withCollect = true;
            }

            firstPrice = Convert.ToUInt64(Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(Convert.ToInt64(firstPrice)));

            // Adds onto income still uncollected from earlier sessions, so the panel shows the
            // running total until it is closed.
            ulong notCollected = firstPrice + offlinePerSecond + offlineIncomeManagerData.notCollectedIncome;

            offlineIncomeManagerData.notCollectedIncome = notCollected;
            Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);

            Singleton<OfflineIncomePanel>.Instance.SetIncomeAndWorkerWages(notCollected, minPrice);

            // The zero first argument on each call below hands the whole offline time over at
            // once.
            offlineTimeInMs += additionalOfflineTimeInMs;

            foreach (var stand in Singleton<ProductionController>.Instance.stands)
            {
                StartCoroutine(stand.TryToAddOfflineTimeForBuilding(0f, offlineTimeInMs));
                StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(0f, offlineTimeInMs));
            }

            StartCoroutine(Singleton<Storehouse>.Instance.TryToAddOfflineTimeForUpgrading(0f, offlineTimeInMs));

            StartCoroutine(Singleton<Parking>.Instance.TryToAddOfflineTimeForUpgrading(0f, offlineTimeInMs));

            Singleton<PowerupBonuses>.Instance.AddOfflineTime(offlineTimeInMs);

            Singleton<Player>.Instance.AddOflineTime(offlineTimeInMs);

            StartCoroutine(Singleton<HumanResources>.Instance.AddAvailableTrainingToWorkers(0f));
        }

        public void OnIncomePanelWasClosed()
        {
            // Both totals are cleared together, so the next panel starts counting from this
            // session only.
            offlineIncomeManagerData.notCollectedIncome = 0;
            offlineIncomeManagerData.secondOfflineForNotCollectedIncome = 0;

            Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);
        }

        private ulong GetOfflineIncome(int offlineTime)
        {
            var car = Singleton<Production>.Instance.currentlyManufacturedCar;
            // Taps needed for one car across all stands.
            var numberOfTapsPerCar = car.features[CarParams.Taps] * Singleton<ProductionController>.Instance.numberOfStands;
            // Convert.ToInt32 rounds 3.36 to 3. With 5 taps and 4 stands, a car takes 3 × 20 = 60
            // seconds.
            var oneTapInSeconds = Convert.ToInt32(secondsBeforeStartSpeedUp) * numberOfTapsPerCar;
            // Average of min 100 and max 300 gives 200.
            var carPrice = (car.MinPrice() + car.MaxPrice()) / 2;

            // 600 offline seconds / 60 × 200 = 2000. If taps or stands are 0, the divisor is 0,
            // and the conversion throws OverflowException.
            return Convert.ToUInt64((float)offlineTime / (float)oneTapInSeconds * (float)carPrice);
        }

        private void AddOfflineTimeInSpeedUpForBuildings()
        {
            // Applies only when the offline time is below lengthOfSpeedUp.
            if (offlineTimeInMs < lengthOfSpeedUp)
            {
                foreach (var stand in Singleton<ProductionController>.Instance.stands)
                {
                    var buildingTimeLeft = stand.BuildingTimeLeft();
                    // Only timers that would have finished during the offline time are advanced.
                    if (buildingTimeLeft < offlineTimeInMs)
                    {
                        // The first argument scales with the time left: 100 left gives 100 / 743.7
                        // × 2.5 ≈ 0.34, and 101 is added. Longer timers finish later in the
                        // sequence.
                        StartCoroutine(stand.TryToAddOfflineTimeForBuilding(buildingTimeLeft / lengthOfSpeedUp * addedTimeAfterSpeedUp, (Convert.ToInt32(buildingTimeLeft) + permissionForChangeRealTimerToOfflineTimer)));
                    }
                    var upgradingTimeLeft = stand.UpgradingTimeLeft();
                    if (upgradingTimeLeft < offlineTimeInMs)
                    {
                        StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(upgradingTimeLeft / lengthOfSpeedUp * addedTimeAfterSpeedUp, (Convert.ToInt32(upgradingTimeLeft) + permissionForChangeRealTimerToOfflineTimer)));
                    }
                }

                var storehouseTimeLeft = Singleton<Storehouse>.Instance.UpgradingTimeLeft();
                if (storehouseTimeLeft < offlineTimeInMs)
                {
                    StartCoroutine(Singleton<Storehouse>.Instance.TryToAddOfflineTimeForUpgrading(storehouseTimeLeft / lengthOfSpeedUp * addedTimeAfterSpeedUp, (Convert.ToInt32(storehouseTimeLeft) + permissionForChangeRealTimerToOfflineTimer)));
                }

                var parkingTimeLeft = Singleton<Parking>.Instance.UpgradingTimeLeft();
                if (parkingTimeLeft < offlineTimeInMs)
                {
                    StartCoroutine(Singleton<Parking>.Instance.TryToAddOfflineTimeForUpgrading(parkingTimeLeft / lengthOfSpeedUp * addedTimeAfterSpeedUp, (Convert.ToInt32(parkingTimeLeft) + permissionForChangeRealTimerToOfflineTimer)));
                }
            }
        }

        private IEnumerator SimulateWorkerTraining(double overallTimeInSecondsOfTraining, Stand stand)
        {
            var worker = stand.worker;
            // Removes the worker for the wait and then puts the same one back.
            stand.NoWorker();

            // Waits at least addedTimeAfterSpeedUp seconds, however short the training.
            yield return new WaitForSeconds(Mathf.Max((float)overallTimeInSecondsOfTraining / 297.49493f, addedTimeAfterSpeedUp));

            stand.worker = worker;
            stand.TryToStartWorkOfWorker();
        }

        private double TrainingTimeLeft(Worker worker, int secondOffline)
        {
            var timePassed = (worker.trainingInformation.endDate - worker.trainingInformation.startDate).TotalSeconds;
            // Moves "now" back by the offline seconds.
            var trainingStartIfTimeHAsBreath = DateTime.UtcNow - new TimeSpan(0, 0, secondOffline);

            // If training ends 100 s from now and 30 s were offline, this returns 130.
            return (worker.trainingInformation.endDate - trainingStartIfTimeHAsBreath).TotalSeconds;
        }

        #endregion

        private IEnumerator StartInNextFrame()
        {
            // Waits one frame, so Start on other singletons such as Player has run before their
            // data is read.
            yield return null;

            // A value measured on resume takes priority over the saved offline time.
            offlineTimeInMs = showInfo > 0 ? showInfo : Math.Max(0, Singleton<SaveGame>.Instance.GetOfflineTime());
            lastSecondsOffline = offlineTimeInMs;
            offlineTimeInBonusToOfflineIncome = Math.Max(0, Singleton<SaveGame>.Instance.GetBonusToEarningsTime());
            showInfo = 0;
            
            AddOfflineTimeInSpeedUpForBuildings();

            // Enabled only after the saved offline time has been read.
            SaveGame.canSaveSavedAt = true;

            // Compares the accumulated seconds, not just this session's. With 20 s stored and 15 s
            // now, 35 > 30 shows the panel, and 35 is stored.
            if (offlineTimeInMs + offlineIncomeManagerData.secondOfflineForNotCollectedIncome > requiredFactorForPanel)
            {
                Singleton<Sounds>.Instance.PlaySound(SoundName.OfflineIncomeCounting);

                offlineIncomeManagerData.secondOfflineForNotCollectedIncome += offlineTimeInMs;
                
                Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);

                Singleton<OfflineIncomePanel>.Instance.ShowPanel(offlineIncomeManagerData.secondOfflineForNotCollectedIncome);

                // Income counts only this session's seconds; earlier sessions are already in
                // notCollectedIncome.
                var income = GetOfflineIncome(offlineTimeInMs);

                OnOfflineIncomeWasCalculated(income, 0);

                foreach (var hiddenGameObject in hiddenGameObjects)
                {
                    Singleton<ShowHideGameObject>.Instance.ShowGameObject(hiddenGameObject);
                }
            }
            else
            {
                foreach (var hiddenGameObject in hiddenGameObjects)
                {
                    Singleton<ShowHideGameObject>.Instance.ShowGameObject(hiddenGameObject);
                }
                // Tells listeners the panel will not appear, so they can continue without it.
                EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown");
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                endDate = DateTime.UtcNow;
            }
            else
            {
                // On resume, the whole seconds spent paused.
                showInfo = Convert.ToInt32((DateTime.UtcNow - endDate).TotalSeconds);

                // Reloads only for gaps over 30 s, and not after an ad or while the panel is
                // already open. Shorter gaps are dropped by zeroing showInfo.
                if (showInfo > requiredFactorForPanel && !Singleton<Ads>.Instance.WasAdJustShown() && !Singleton<PanelManager>.Instance.IsPanelVisible(Panel.OfflineIncome))
                {
                    Singleton<Loading>.Instance.ShowSceneLoadingPanel();
                    StartCoroutine(LoadGameSceneInNextFrame());
                }
                else
                {
                    showInfo = 0;
                }
            }
        }

        void Start()
        {
            // Holds a reference to Player's data, which the methods above update and save.
            offlineIncomeManagerData = Singleton<Player>.Instance.offlineIncomeManagerData;
            
            foreach (var hiddenGameObject in hiddenGameObjects)
            {
                // The objects stay hidden until StartInNextFrame decides whether the panel shows.
                Singleton<ShowHideGameObject>.Instance.HideGameObject(hiddenGameObject);
            }

            StartCoroutine(StartInNextFrame());
        }
        private IEnumerator LoadGameSceneInNextFrame()
        {
            // Waits one frame after ShowSceneLoadingPanel before loading the scene synchronously.
            yield return null;
            SceneManager.LoadScene("isb_Game");
        }
    }
}
