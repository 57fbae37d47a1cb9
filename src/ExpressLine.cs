/*
 * Offers a timed speed-up: after two minutes of play a pulsing button appears, and pressing it
 * sets OfflineIncomeManager.timeScale to 2 for 300 seconds while a counter shows the time left.
 * The isAnimating flag keeps the pulse looping only while the button is on offer, and when the
 * countdown ends the scale returns to 1 and the button and pulse come back.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using Assets.Scripts.Production_line;
using UnityEngine;

public class ExpressLine : Singleton<ExpressLine> {
    #region Fields

    [SerializeField] private GameObject button;
    [SerializeField] private GameObject counter;
    [SerializeField] private TextMeshProUGUI timeLeftText;

    private const float updateInterval = 1f;
    private bool isAnimating;
    private const float targetScale = 0.8f;
    private const float scaleDuration = 0.75f;
    private const float unusedValue = 2f;
    private int speedMultiplier = 2;
    private float accelerationDuration = 300f;
    /// <summary>
    /// Cached so each countdown tick reuses one instance instead of allocating a new wait.
    /// </summary>
    private WaitForSeconds waitOneSecond = new WaitForSeconds(updateInterval);
    private readonly Vector3 lowAspectOffset = new Vector3(0f, 100f, 0f);

    #endregion

    private void Start() {
        // The button and the counter both move 100 units up together, which keeps their placement
        // relative to each other.
        if (Singleton<CameraSettings>.Instance.IsScreenAspectLow()) {
            RectTransform buttonRect = button.GetComponent<RectTransform>();
            buttonRect.position = buttonRect.position + lowAspectOffset;
            RectTransform counterRect = counter.GetComponent<RectTransform>();
            counterRect.position = counterRect.position + lowAspectOffset;
        }
        if (CanShowButton()) {
            StartBoxAnimation();
        } else {
            button.gameObject.SetActive(false);
            StartCoroutine(ShowButtonWithDelay());
        }
    }

    private bool CanShowButton() {
        return SaveGame.GetTimePlayed(default(DateTime)).TotalMinutes >= 2d;
    }

    private IEnumerator ShowButtonWithDelay() {
        // The delay is the rest of the two minutes, read once: with 90 seconds played it waits 30
        // seconds.
        double secondsLeft = (new TimeSpan(0, 2, 0) - SaveGame.GetTimePlayed(default(DateTime))).TotalSeconds;
        yield return new WaitForSeconds((float)secondsLeft);
        button.gameObject.SetActive(true);
        StartBoxAnimation();
    }

    public void Accelerate() {
        OfflineIncomeManager.timeScale = speedMultiplier;
        button.gameObject.SetActive(false);
        counter.gameObject.SetActive(true);
        StartCoroutine(UpdateCoroutine());
        // Clearing the flag does not kill the running tween; its current yoyo finishes, and
        // BoxAnimation then returns without restarting.
        StopBoxAnimation();
    }

    private IEnumerator UpdateCoroutine() {
        float timeLeft = accelerationDuration;
        while (timeLeft > 0f) {
            // Decrementing before display means the first text shows 299 of 300, and the loop ends
            // after 300 one-second waits.
            timeLeft -= 1f;
            timeLeftText.text = DisplayedLeftTime.WithoutSquareBracketsOnlyMinutesAndSeconds(timeLeft);
            yield return waitOneSecond;
        }
        button.gameObject.SetActive(true);
        counter.gameObject.SetActive(false);
        OfflineIncomeManager.timeScale = 1;
        StartBoxAnimation();
    }

    private void StartBoxAnimation() {
        isAnimating = true;
        BoxAnimation();
    }

    private void StopBoxAnimation() {
        isAnimating = false;
    }

    private void BoxAnimation() {
        if (!isAnimating) {
            return;
        }
        // Scales to 0.8 and back over 1.5 seconds, then restarts itself through OnComplete until
        // isAnimating is cleared.
        button.transform.DOScale(new Vector3(targetScale, targetScale), scaleDuration)
            .SetLoops(2, LoopType.Yoyo)
            .OnComplete(BoxAnimation)
            .SetEase(Ease.Linear);
    }
}
