/*
 * Answers whether the internet is reachable through one shared instance and reuses each answer for
 * a few seconds. A request outside that window queues its callback, and a coroutine starts if none
 * is running. The coroutine checks Unity's reachability flag, then pings a fixed address each
 * frame until the ping finishes or times out. Completion stores the result, runs every queued
 * callback with it and empties the queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;

public class InternetConnectionChecker : Singleton<InternetConnectionChecker> {
    private bool _noCheckFinished = true;
    private bool _connected;
    private bool _isSearching;
    private float _lastCheckedTime;
    /// <summary>
    /// Holds the callbacks from every request made while a check runs, and they all get the same
    /// result.
    /// </summary>
    private readonly List<UnityAction<bool>> _callbacks = new List<UnityAction<bool>>();
    private const string URL = "8.8.8.8";
    private const int CACHE_TIME_OUT = 5;
    private const float TIME_OUT = 5f;

    protected InternetConnectionChecker() {}

    public static void CheckConnection(UnityAction<bool> cb) {
        Instance._CheckConnection(cb);
    }

    void _CheckConnection(UnityAction<bool> cb) {
        // The cached answer is used only once a check has finished, since completion clears
        // _noCheckFinished, and only within CACHE_TIME_OUT seconds of it.
        if (!_noCheckFinished && Time.time - _lastCheckedTime < CACHE_TIME_OUT) {
            cb(_connected);
            return;
        }
        AddCallback(cb);
        // The flag stays set until completion, so overlapping requests share one ping.
        if (!_isSearching) {
            StartCoroutine(IsConnectedCoroutine());
        }
    }

    private void CompleteWithResult(bool isConnected) {
        _lastCheckedTime = Time.time;
        _connected = isConnected;
        _noCheckFinished = false;
        var count = _callbacks.Count;
        for (var index = 0; index < count; index++) {
            _callbacks[index](isConnected);
        }
        _callbacks.Clear();
        // This is cleared after the callbacks run, so a callback that asks again gets the answer
        // just cached.
        _isSearching = false;
    }

    void AddCallback(UnityAction<bool> callback) {
        _callbacks.Add(callback);
    }

    [DebuggerHidden] private IEnumerator IsConnectedCoroutine() {
        _isSearching = true;
        // With no network route the result is false, and no ping is sent.
        if (!IsNetworkReachable()) {
            CompleteWithResult(false);
            yield break;
        }

        Ping ping = new Ping(URL);

        float startTime = Time.time;

        bool timeOut = false;

        while (!timeOut) {
            if (ping.isDone) {
                CompleteWithResult(true);
                yield break;
            }

            // Elapsed time is measured with Time.time, so the ping gets about five seconds of game
            // time.
            timeOut = (Time.time - startTime) >= TIME_OUT;
            if (!timeOut) {
                yield return null;
            }
        }
        // Any ping that has finished counts as connected, and its round-trip time is not read.
        CompleteWithResult(ping.isDone);
    }

    private static bool IsNetworkReachable()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
