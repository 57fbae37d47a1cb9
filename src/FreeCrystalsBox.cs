using TMPro;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FreeCrystalsBox : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private TextMeshProUGUI timeLeft;
    [SerializeField] private GameObject timeContainer;

    private readonly Vector3 betweenPosJump = new Vector3(10, 0);
    /// <summary>
    /// One cached wait object serves every one-second step of the countdown.
    /// </summary>
    private readonly WaitForSeconds waitingTime = new WaitForSeconds(1);
    private readonly Vector2 offset = new Vector2(0, 80);
    private DateTime future;
    private const int TIME_IN_MINUTES = 5;
    private const float BUTTON_WIDTH = 5f;
    private const float DEFAULT_BOX_SCALE = 0.7f;
    private const float FIRST_ENTRY_DELAY = 1f;
    private bool gettingFreeCrystals;
    private bool jumpingButton = false;

    private IEnumerator UpdateTimeLeft()
    {
        // After a collect, the countdown starts one second later; on the first start the flag is
        // false, so it starts at once.
        if (gettingFreeCrystals)
            yield return waitingTime;

        yield return null;

        timeContainer.SetActive(true);
        future = Player.DateTimeUtcNow().AddMinutes(TIME_IN_MINUTES);

        // Updates once per second until five minutes pass. At start the text shows 300 seconds;
        // each step uses the clock time left rather than a counter.
        while (future > Player.DateTimeUtcNow())
        {
            timeLeft.text = DisplayedLeftTime.WithoutSquareBracketsOnlyMinutesAndSeconds((float)(future - Player.DateTimeUtcNow()).TotalSeconds);
            yield return waitingTime;
        }

        timeLeft.text = string.Empty;

        // When the countdown ends, the button is enabled again, the timer is hidden and the jump
        // loop starts.
        button.interactable = true;
        timeContainer.SetActive(false);

        StartBoxAnimation();
    }

    private void BoxAnimation()
    {
        // Each two-second cycle calls this method again when its scale tween completes, so
        // clearing the flag ends the loop after the current cycle.
        if (!jumpingButton) return;

        button.transform.DOScale(new Vector3(DEFAULT_BOX_SCALE, DEFAULT_BOX_SCALE), 1f).SetLoops(2, LoopType.Yoyo).OnComplete(BoxAnimation).SetEase(Ease.Linear);
        button.transform.DOBlendableLocalMoveBy(betweenPosJump, 1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    private void Reset()
    {
        button.interactable = false;
        StartCoroutine(UpdateTimeLeft());
    }

    public void Collect()
    {
        // Grants 5 crystals and plays the earn animation at the pointer position.
        Player.AddCrystals(5, AnalyticsEvents.SourceOfCrystalEarnings.Box);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(5, (Vector2)PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        gettingFreeCrystals = true;

        Reset();
        StopBoxAnimation();
    }

    void StartBoxAnimation()
    {
        jumpingButton = true;
        BoxAnimation();
    }

    private void Start()
    {
        // The box is locked for its first five minutes.
        Reset();

        if (Singleton<CameraSettings>.Instance.IsScreenAspectLow())
            button.GetComponent<RectTransform>().anchoredPosition += offset;
    }

    void StopBoxAnimation()
    {
        // Only clears the flag, so the running tweens finish their cycle.
        jumpingButton = false;
    }
}
