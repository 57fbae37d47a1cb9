using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;

public class InternetConnectionChecker : Singleton<InternetConnectionChecker> {
    private bool _hasInternet = true;
    private bool _connected;
    private bool _isSearching;
    private float _lastCheckedTime;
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
        // _hasInternet, and only within CACHE_TIME_OUT seconds of it.
        if (!_hasInternet && Time.time - _lastCheckedTime < CACHE_TIME_OUT) {
            cb(_connected);
            return;
        }
        AddCallback(cb);
        // All callers share one running check; their callbacks wait in _callbacks until it
        // finishes.
        if (!_isSearching) {
            StartCoroutine(IsConnectedCoroutine());
        }
    }

    private void CompleteWithResult(bool A) {
        _lastCheckedTime = Time.time;
        _connected = A;
        _hasInternet = false;
        // Every waiting callback gets the same result, and the list is emptied before another
        // check can start.
        var count = _callbacks.Count;
        for (var index = 0; index < count; index++) {
            _callbacks[index](A);
        }
        _callbacks.Clear();
        _isSearching = false;
    }

    void AddCallback(UnityAction<bool> A) {
        _callbacks.Add(A);
    }

    [DebuggerHidden] private IEnumerator IsConnectedCoroutine() {
        _isSearching = true;
        // With no carrier or LAN reachability, no ping is sent and false is reported at once.
        if (!IsNetworkReachable()) {
            CompleteWithResult(false);
            yield break;
        }

        Ping p = new Ping(URL);

        float startTime = Time.time;

        bool timeOut = false;

        while (!timeOut) {
            if (p.isDone) {
                CompleteWithResult(true);
                yield break;
            }

            timeOut = (Time.time - startTime) >= TIME_OUT;
            if (!timeOut) {
                yield return null;
            }
        }
        // After TIME_OUT seconds the ping state is read one last time, so a reply in the final
        // frame still counts.
        CompleteWithResult(p.isDone);
    }

    private static bool IsNetworkReachable()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
