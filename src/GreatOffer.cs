/*
 * Shows a time-limited crystal offer button once total played time reaches five minutes. An
 * UpdateButton coroutine re-checks every second whether to show the button, stamps and saves the
 * moment it first appears, and refreshes the countdown text. It stops, and hides the button, once
 * the window since that stamp has passed or all boxes are bought. Buy grants crystals, buys all
 * boxes, adds an earnings bonus and hides the button.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GreatOffer : Singleton<GreatOffer>
{
    private const float showButtonGameTimeLimitInMinutes = 5f;
    /// <summary>
    /// Passed to AddHours, so the offer window lasts two hours from first display.
    /// </summary>
    private const float oneHourForOffer = 2f;

    [SerializeField] private Button panelButton;
    [SerializeField] private GameObject percent;
    [SerializeField] private TextMeshProUGUI duration;

    private double gamePlayMinutes;
    private readonly WaitForSeconds delayTime = new WaitForSeconds(1f);
    private const long addedCrystals = 12000;
    /// <summary>
    /// Casting before dividing gives 1.25 rather than integer 1.
    /// </summary>
    private const float localScaleY = (float)5 / 4;
    private const float localScaleX = 1f;

    private GreatOfferData greatOfferData;
    private double minutesForOffer = 4;

    private void Start()
    {
        greatOfferData = Player.Instance.greatOfferData;
        StartCoroutine(UpdateButton());
        // Scales the badge from its scale to 1.25 over one second and back, forever.
        percent.transform.DOScale(new Vector3(localScaleY, localScaleY), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    IEnumerator UpdateButton()
    {
        gamePlayMinutes = SaveGame.GetTimePlayed().TotalMinutes;

        while (!OfferWasShownForTooLongTime() && !RawMaterials.Instance.AllBoxesWereBought())
        {
            panelButton.gameObject.SetActive(CanShowButton());

            // The stamp is saved only once, so the expiry holds across restarts.
            if (panelButton.gameObject.activeInHierarchy && !greatOfferData.offerWasShownBefore)
            {
                greatOfferData.offerWasShownBefore = true;
                greatOfferData.offerWasAvailable = Player.DateTimeUtcNow();
                Save();
            }

            if (greatOfferData.offerWasShownBefore)
                duration.text = DisplayedLeftTime.WithoutSquareBrackets((float)(greatOfferData.offerWasAvailable.AddHours(oneHourForOffer) - Player.DateTimeUtcNow()).TotalSeconds);

            yield return delayTime;
        }

        panelButton.gameObject.SetActive(false);
    }

    public void Buy(Product product)
    {
        Player.AddCrystals(addedCrystals, AnalyticsEvents.SourceOfCrystalEarnings.GreatOffer);
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(addedCrystals, PositionsConverter.GetMousePosition(),
            CurrencyAnimType.Crystals, CanvasType.AboveUI);
        RawMaterials.Instance.BuyAllBoxes(product);
        Bonuses.Instance.AddBonusToEarningsTime(minutesForOffer);

        panelButton.gameObject.SetActive(false);
    }

    private void Save()
    {
        Player.Instance.SaveGreatOffer(greatOfferData);
    }

    private bool OfferWasShownForTooLongTime()
    {
        // Before the first display there is no stamp, so the offer cannot have expired.
        return greatOfferData.offerWasShownBefore && Player.DateTimeUtcNow() >= greatOfferData.offerWasAvailable.AddHours(oneHourForOffer);
    }

    private bool CanShowButton()
    {
        gamePlayMinutes = SaveGame.GetTimePlayed().TotalMinutes;

        return !RawMaterials.Instance.AllBoxesWereBought() && gamePlayMinutes >= showButtonGameTimeLimitInMinutes && !OfferWasShownForTooLongTime();
    }
}
