/*
 * Wraps Unity Ads rewarded video: it initializes per platform, polls once a second for readiness,
 * and broadcasts "adAvailabilityChanged" through EventManager. ShowAd records the show time and
 * stores the completion action. The result callback runs that action only for a finished video,
 * then clears shouldbeSkipped so polling can announce the next ready ad.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using System;

public class Ads : Singleton<Ads>
{
    private bool shouldbeSkipped;
    private DateTime timeAdIsShown;
    private const float timeBetweenAds = 1f;
    private UnityAction actionOnFinish;
    private bool affectsWatchAdBtn;

    public bool WillAdBeShownSoon()
    {
        // ShowAd stamps timeAdIsShown, so IsAdAvailable reports false for 5 seconds after any
        // ShowAd call.
        return (DateTime.UtcNow - timeAdIsShown).TotalSeconds < 5;
    }

    public bool WasAdJustShown()
    {
        return (DateTime.UtcNow - timeAdIsShown).TotalMinutes < 1;
    }

    public bool IsAdAvailable()
    {
        return Advertisement.IsReady() && !WillAdBeShownSoon() && !Advertisement.isShowing;
    }

    private void Start()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Advertisement.Initialize("ANDROID_GAME_ID");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Advertisement.Initialize("IOS_GAME_ID");
        }
        StartCoroutine(CheckIfUnityAdIsAvailable());
    }
    private IEnumerator CheckIfUnityAdIsAvailable()
    {
        yield return new WaitForSeconds(timeBetweenAds);
        while (true)
        {
            // shouldbeSkipped latches, so the event fires once per ready ad until AdResultCallback
            // resets it.
            if (shouldbeSkipped == false && Advertisement.IsReady() && !Advertisement.isShowing)
            {
                shouldbeSkipped = true;
                EventManager.TriggerEvent("adAvailabilityChanged");
            }
            yield return new WaitForSeconds(timeBetweenAds);
        }
    }
    public void ShowAd(UnityAction onFinish, bool affectsWatchAdBtn = true)
    {
        timeAdIsShown = DateTime.UtcNow;
        actionOnFinish = onFinish;
        this.affectsWatchAdBtn = affectsWatchAdBtn;
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions
            {
                resultCallback = AdResultCallback
            };
            Advertisement.Show("rewardedVideo", options);
        }
        // Fires even when no ad was shown, so listeners re-query IsAdAvailable, now false.
        EventManager.TriggerEvent("adAvailabilityChanged");
    }
    private void AdResultCallback(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Skipped or failed results do not run the stored action.
            actionOnFinish();
        }
        shouldbeSkipped = false;
        if (affectsWatchAdBtn == true)
        {
            EventManager.TriggerEvent("adAvailabilityChanged");
        }
    }
}
