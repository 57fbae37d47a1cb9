/*
 * Handles taps on the parking progress bar and shows its progress. While the static canTap flag is
 * true, each tap spawns a short-lived smoke effect and briefly shows pressed sprites. It also
 * notifies the car seller, tutorial, achievements, combo and earnings singletons. SetValue maps a
 * 0–100 value onto the fill image and percent label.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ParkingProgressbar : MonoBehaviour
{
    public Image fillImage; 
    public Image buttonImage;
    public TextMeshProUGUI percentText;
    public Sprite fillSpriteNormal;
    public Sprite fillSpritePressed;
    public Sprite buttonSpriteNormal;
    public Sprite buttonSpritePressed;
    public GameObject animationsContainer;

    /// <summary>
    /// Static, so one flag gates taps on every instance; while it is false, OnMouseDown does
    /// nothing.
    /// </summary>
    public static bool canTap = true;

    void OnMouseDown()
    {
        if (canTap)
        {
            SmokeAnimation();
            UpdateButtonSprites();
            Singleton<CarSeller>.Instance.SpeedUp();
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.CarParked);
            Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Tap);
            Singleton<Combo>.Instance.AddPercent();
            Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(Singleton<CarSeller>.Instance.CarToSell.price);
        }
    }

    void UpdateButtonSprites()
    {
        // The pressed sprites revert to normal after this delay, an eighth of a second.
        float time = 0.125f;

        fillImage.sprite = fillSpritePressed;
        buttonImage.sprite = buttonSpritePressed;
        StartCoroutine(ChangeSprites(time));
    }

    IEnumerator ChangeSprites(float time)
    {
        yield return new WaitForSeconds(time);
        fillImage.sprite = fillSpriteNormal;
        buttonImage.sprite = buttonSpriteNormal;
    }

    public void SetValue(float points)
    {
        fillImage.fillAmount = points / 100f;

        // The label rounds and caps at 100, so 104.6 shows "100%" and 42.4 shows "42%".
        percentText.text = Mathf.Min(100, Mathf.RoundToInt(points)) + "%";
    }

    void SmokeAnimation()
    {
        GameObject currentEfeect = Instantiate((GameObject)Resources.Load("Animations/Smoke"), animationsContainer.transform);
        float time = 2;

        // Each smoke instance is destroyed after two seconds, so repeated taps don't leave effects
        // piling up under the container.
        Destroy(currentEfeect, time);
    }

}
