/*
 * Counts suspected tampering with the device clock in two ways: it compares local UTC time with a
 * server time, and it checks that the two most recent start or resume dates do not run backwards.
 * Each suspicious result adds one to a counter kept in the shared data object. Once the counter
 * reaches three, the detection is sent online and the data is saved through the player, and both
 * entry checks stop running.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.Events;

public class DetectionOfCheating : MonoBehaviour
{
    private DetectionOfCheatingData detectionOfCheatingData;
    /// <summary>
    /// The device's UTC time may differ from server time by up to this many minutes; for example,
    /// 71 minutes off counts as one detection and 70 does not.
    /// </summary>
    private const int timeDifferenceThresholdForServerTimeCheck = 70; // minutes
    private const int thresholdForNumberOfDetectedCheatingToSaveDataOnline = 3;

    private void Start()
    {
    }

    private void OnApplicationPause(bool pauseStatus)
    {
    }

    private void TryToCheckServerTime(bool repeatedAttempt = false)
    {
        if (!WasCheatingDetectedSeveralTimes())
        {
            // On a repeated attempt, a server time the API manager already holds is reused instead
            // of sending a new request.
            if (repeatedAttempt && Singleton<ApiManager>.Instance.serverDateTime.HasValue)
            {
                TryToCheckServerTime(Singleton<ApiManager>.Instance.serverDateTime.Value);
            }
            else
            {
                Singleton<ApiManager>.Instance.
                    GetTime(OnServerTimeReceived, null, null, false);
            }
        }
    }

    private void OnServerTimeReceived(JObject response)
    {
        ServerDateTime serverDateTime = JsonConvert.DeserializeObject<ServerDateTime>(response.ToString(Formatting.None));
        DateTime date = ParseDateTime.GetDate(serverDateTime.datetime, null);
        TryToCheckServerTime(date);
    }

    private void TryToCheckServerTime(DateTime serverDateTime)
    {
        // The difference is made absolute so a clock set ahead and a clock set behind both count;
        // device 12:00 against server 10:45 gives 75 minutes and adds 1.
        detectionOfCheatingData.cheatingWasDetected += Math.Abs((DateTime.UtcNow - serverDateTime).TotalMinutes) > timeDifferenceThresholdForServerTimeCheck ? 1 : 0;
        if (WasCheatingDetectedSeveralTimes())
        {
            SaveDetectionOfCheatingOnline();
            Singleton<Player>.Instance.SaveDetectionOfCheating(detectionOfCheatingData);
        }
    }

    private void TryToCheckAreDatesInCorrectOrder()
    {
        if (!WasCheatingDetectedSeveralTimes())
        {
            // Drops the oldest entries so the comparison always uses the newest pair.
            while (detectionOfCheatingData.datesWhenGameStartedOrResumed.Count > 2)
            {
                detectionOfCheatingData.datesWhenGameStartedOrResumed.RemoveAt(0);
            }
            if (detectionOfCheatingData.datesWhenGameStartedOrResumed.Count == 2)
            {
                // A newer date earlier than the one before it means the clock went back, which
                // adds one detection.
                detectionOfCheatingData.cheatingWasDetected +=
                    detectionOfCheatingData.datesWhenGameStartedOrResumed[1] < detectionOfCheatingData.datesWhenGameStartedOrResumed[0] ? 1 : 0;
                if (WasCheatingDetectedSeveralTimes())
                {
                    SaveDetectionOfCheatingOnline();
                }
            }
            Singleton<Player>.Instance.SaveDetectionOfCheating(detectionOfCheatingData);
        }
    }

    private void SaveDetectionOfCheatingOnline()
    {
        // The success and failure callbacks record in the data's flag whether the upload went
        // through.
        Singleton<ApiManager>.Instance.
            SaveDetectionOfCheating(() => detectionOfCheatingData.detectionOfCheatingWasNotSavedOnline = false,
            () => detectionOfCheatingData.detectionOfCheatingWasNotSavedOnline = true);
    }

    private bool WasCheatingDetectedSeveralTimes()
    {
        return detectionOfCheatingData.cheatingWasDetected >= thresholdForNumberOfDetectedCheatingToSaveDataOnline;
    }
}
