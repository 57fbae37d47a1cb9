/*
 * Runs the crystal shop panel. Start maps crystal amounts to store product ids and starts a
 * coroutine that refreshes the free-crystals button. Show opens the panel only when online and
 * fills it through InformationInPanel, which hooks each offer's buy button to OnPurchaseSucceed
 * and OnPurchaseFailed and sets up the ad offer and redeem-code button. If store initialization
 * has not completed, it shows an error instead. Both wait-time coroutines check the shared
 * buyingCrystalsData cooldown every sixty seconds until it has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using I2.Loc;

public partial class BuyingCrystalsPanel : Singleton<BuyingCrystalsPanel>
{
    [SerializeField] private Button freeCrystals;
    [SerializeField] private TextMeshProUGUI freeCrystalsText;
    private BuyingCrystalsPanelUI ui;
    
    /// <summary>
    /// Keys are crystal amounts and values are store product ids built in Start, e.g. 250 maps to
    /// "250crystals"; OnPurchaseSucceed looks up the amount by id.
    /// </summary>
    private Dictionary<int, string> productsAndTheirIds = new Dictionary<int, string>();
    
    public const int freeCrystalsReward = 25;
    public const double freeAdWaitTimeInHours = 2;

    private GameObject offerContainer;
    private GameObject errorMessage;
    private Button redeemCode;
    private const float adSpriteAnimDuration = 3f;
    private float errorMessageHideDelay = 0.1f;
    private readonly Vector3 endRotation = new Vector3(0f, 0f, 20f);
    private readonly float duration = 2f;
    private BuyingCrystalsData data;
    /// <summary>
    /// One cached sixty-second wait shared by both wait-time coroutines, so no new yield object is
    /// created on each loop.
    /// </summary>
    public readonly WaitForSeconds freeCrystalsButtonUpdateFrequency = new WaitForSeconds(60);

    public void Show()
    {
        if (!Singleton<NoInternetConnection>.Instance.isOnline)
        {
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
            return;
        }

        Singleton<PanelManager>.Instance.ShowPanel(gameObject, 
            "Kup kryształy", 
            Background.Large, 
            Panel.BuyingCrystals, 
            true,
            Direction.Right,
            (GameObject panel) =>
            {
                // Any exception while filling the panel closes it and shows the server-problem
                // panel flagged as a wrong-date issue.
                try
                {
                    InformationInPanel(panel);
                }
                catch(Exception)
                {
                    Singleton<PanelManager>.Instance.TryToClosePanel(Panel.BuyingCrystals);
                    ProblemWithServer.showWrongDateInformation = true;
                    Singleton<ProblemWithServer>.Instance.TryToShowPanel();
                }
            } 
        );
        
        // Analytics receives true when the Bonuses panel is not visible at the moment this panel
        // opens.
        AnalyticsEvents.EventsManagerMethods.OnBuyingCrystalsPanelWasShown(!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Bonuses));
    }

    private void InformationInPanel(GameObject panel)
    {
        ui = panel.GetComponent<BuyingCrystalsPanelUI>();
        offerContainer = panel.transform.Find("Offers container").gameObject;
        errorMessage = panel.transform.Find("Error message").gameObject;
        
        if (IsInitialized())
        {
            foreach (Transform t in offerContainer.transform)
            {
                // Offer children are matched by sibling index to the key list, so the first child
                // shows the first key; a child index past the product count throws, which Show's
                // catch turns into the server-problem panel.
                int amountOfCrystals = productsAndTheirIds.Keys.ToList()[t.GetSiblingIndex()];
                t.Find("Amount of crystals").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmountWithSpaces(amountOfCrystals);

                GameObject obj = t.Find("Buy").gameObject;
                IAPButton button = obj.GetComponent<IAPButton>();
                button.onPurchaseComplete.AddListener(OnPurchaseSucceed);
                button.onPurchaseFailed.AddListener(OnPurchaseFailed);
            }
            
            // Rotates the free-offer label toward 20 degrees on Z over two seconds and back,
            // looping forever.
            ui.freeTextContainer.transform.DORotate(endRotation, duration, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuart);
            ui.adOffer.amountOfCrystals.text = freeCrystalsReward+" "+Sprites.crystalsSprite;
            ui.adOffer.buy.onClick.AddListener(FreeCrystals);
            
            // During the cooldown the ad button is hidden, and UpdateWaitTime shows the remaining
            // time until it may appear again.
            if(!CanReceiveFreeCrystals()) 
            {
                ui.adOffer.buy.gameObject.SetActive(false);
                StartCoroutine(UpdateWaitTime());
            }

            redeemCode = panel.transform.Find("Redeem code").GetComponent<Button>();
            // The redeem button only opens the code panel while a reward can be collected;
            // otherwise the button is hidden.
            if (Singleton<RedeemCode>.Instance.CanRewardBeCollected())
            {
                redeemCode.onClick.AddListener(Singleton<RedeemCode>.Instance.ShowPanel);
            }
            else
            {
                OnCodeRewardCannotBeCollected();
            }
        } 
        else 
        {
            offerContainer.SetActive(false);
            errorMessage.SetActive(true);
            errorMessage.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się połączyć ze sklepem");
        }
    }

    public bool IsInitialized() => CodelessIAPStoreListener.initializationComplete;

    public void FreeCrystalsButtonWasPressed() => AnalyticsEvents.EventsManagerMethods.OnFreeCrystalsButtonWasPressed();

    private void Start()
    {
        data = Singleton<Player>.Instance.buyingCrystalsData;
        
        List<int> productAmounts = new List<int> { 250, 850, 2000, 5000, 12000, 35000 };

        foreach (int productAmount in productAmounts)
        {
            productsAndTheirIds.Add(productAmount, productAmount+"crystals");
        }

        StartCoroutine(UpdateFreeCrystalsButton());
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator UpdateFreeCrystalsButton()
    {
        // Once the cooldown has passed, the button shows FREE and the coroutine ends, so
        // FreeCrystals must start it again after it sets a new cooldown.
        while (true)
        {
            if (CanReceiveFreeCrystals()) {
                freeCrystals.interactable = true;
                freeCrystalsText.text = "FREE";
                yield break;
            } else {
                freeCrystals.interactable = false;
                freeCrystalsText.text = GetAdWaitTime();
            }

            yield return freeCrystalsButtonUpdateFrequency;
        }
    }
    
    public void OnCodeRewardCannotBeCollected() => redeemCode.gameObject.SetActive(false);

    public string GetAdWaitTime()
    {
        // Remaining cooldown in seconds, the stored time minus current UTC time, formatted as
        // hours and minutes; e.g. ninety minutes left passes 5400.
        return DisplayedLeftTime.WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes((float)(data.canReceiveFreeCrystals - Player.DateTimeUtcNow()).TotalSeconds);
    }

    [System.Diagnostics.DebuggerHidden]
    public IEnumerator UpdateWaitTime()
    {
        // Panel-side counterpart of UpdateFreeCrystalsButton; it uses ui, so InformationInPanel
        // must have run first.
        while (true)
        {
            if(CanReceiveFreeCrystals())
            {
                ui.adOffer.buy.gameObject.SetActive(true);
                ui.adOfferWaitTime.gameObject.SetActive(false);
                yield break;
            }
            else
            {
                ui.adOffer.buy.gameObject.SetActive(false);
                ui.adOfferWaitTime.gameObject.SetActive(true);
                ui.adOfferWaitTime.text = LocalizationManager.GetTextTranslation("Czas oczekiwania:") + "\n" + GetAdWaitTime();
            }

            yield return freeCrystalsButtonUpdateFrequency;
        }
    }
    
    public void OnPurchaseSucceed(Product product)
    {
        // Reverse lookup from product id to amount; an id not in the map yields the default key 0,
        // so no crystals are added.
        int amountOfCrystals = productsAndTheirIds.FirstOrDefault(x => x.Value == product.definition.id).Key;
        Player.AddCrystals(amountOfCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Bought);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(amountOfCrystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // An empty tween sequence with a delay swaps the offers for the error text after
        // errorMessageHideDelay, 0.1 seconds.
        DOTween.Sequence().SetDelay(errorMessageHideDelay).OnComplete(() =>
        {
            offerContainer.SetActive(false);
            errorMessage.SetActive(true);
            errorMessage.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się zakupić kryształów");
        });
    }
}
