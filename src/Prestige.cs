/*
 * Runs the prestige cycle. It tracks whether the money earned since the last prestige has reached
 * a threshold that grows fourfold with each prestige level, and it shows a state panel and an
 * offer panel through PanelManager. Start caches that threshold and checks it again on every
 * "moneyAmountChanged" event, walking the Sheikh in once the threshold is met and refreshing
 * either panel if it is open. Accepting the offer closes the offer panel, blocks further panels
 * and starts a coroutine that plays an animation, applies the rewards, raises the prestige,
 * reloads the player and then reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Prestige : MonoBehaviour {
	/// <summary>
	/// Cleared by OnSell and never set back here, so neither panel can open while the sale
	/// coroutine is running.
	/// </summary>
	bool canShowPanels = true;
	ulong moneyRequired;

    public void ShowStatePanel(bool showAwardAnimation)
    {
        if (canShowPanels == false)
            return;
            
		// Recomputed before each show so the progress bar compares against the threshold for the
		// current prestige level.
		moneyRequired = GetMoneyRequired();

		Singleton<PanelManager>.Instance.ShowPanel(
			gameObject, 
            "Prestiż",
			Background.MediumWithDollars,	
			Panel.PrestigeState,	
			showAwardAnimation,		
			Direction.Right,			
			InformationInStatePanel,	
			LogicOfCloseClickInStatePanel,
			null,
			null,
			null,
			false,
			false,
			false,
			showAwardAnimation
        );
	}

    void Start()
    {
        moneyRequired = GetMoneyRequired();

        EventManager.AddListener("moneyAmountChanged", UpdateSheikhAndPanels);
		UpdateSheikhAndPanels();
	}

    string GetOfferText() {
        string offerText = "<size=60>" + LocalizationManager.GetTextTranslation("Witaj!") + "</size>\n";
		offerText += "<align=\"left\">" + LocalizationManager.GetTextTranslation("Chciałbym kupić twoją firmę. W zamian mogę zaoferować") + "</align>";

        // The /1/, /2/ and /3/ tokens are replaced with the money reward, the car-price bonus for
        // the next prestige level and the crystal reward. A token missing from the translated text
        // just leaves that value out.
        offerText = offerText.Replace("/1/", DisplayedAmount.GetDisplayedAmount(GetMoneyReward()) + " " + Sprites.moneySprite);
        offerText = offerText.Replace("/2/", GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1).ToString("0") + "%");
        offerText = offerText.Replace("/3/", DisplayedAmount.GetDisplayedAmount(GetCrystalsReward()) + " " + Sprites.crystalsSprite);

        return offerText;
	}

    ulong GetMoneyReward()
    {
        // Example: at prestige 2 with a zero upgrade value this gives 110000 + 200000 = 310000.
        return System.Convert.ToUInt64(110000 + Singleton<Player>.Instance.GetPrestige() * 100000 + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PrestigeMoney, false, false));
    }

    static void LogicOfCloseClickInOfferPanel() {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
    }

	void OnSell() {
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
        canShowPanels = false;

        StartCoroutine(SellFactory());

		Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeAccepted);
	}

    void UpdateSheikhAndPanels() {
    // The visibility check stops repeated money events from restarting the walk of a Sheikh who is
    // already shown.
    if (CanSellFactory() && Singleton<Sheikh>.Instance.IsVisible() == false) {
            Singleton<Sheikh>.Instance.Walk();
        }

        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.PrestigeState);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.PrestigeOffer);
    }

    bool CanSellFactory() {
        return Singleton<Player>.Instance.earnedMoneyCurrentPrestige >= moneyRequired;
    }

    void InformationInStatePanel(GameObject panel) {
		panel.transform.Find("Current prestige").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Aktualny prestiż:") + " " + Singleton<Player>.Instance.GetPrestige();
		panel.transform.Find("Current bonus").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Bonus do sprzedaży aut:") + " " + Singleton<Player>.Instance.percentOfIncreasePriceOfCars.ToString("0") + "%";
		// After the threshold is passed this ratio goes above 1, and the Slider clamps it to its
		// maximum.
		panel.transform.Find("Progress").GetComponent<Slider>().value = (float)Singleton<Player>.Instance.earnedMoneyCurrentPrestige / (float)moneyRequired;
		panel.transform.Find("Progress/Text").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.earnedMoneyCurrentPrestige) + " / " + DisplayedAmount.GetDisplayedAmount(moneyRequired); 
  
        Button browseTheOfferButton = panel.transform.Find("Browse the offer").GetComponent<Button>();
        browseTheOfferButton.gameObject.SetActive(CanSellFactory());
        // Clearing the listeners first stops each refresh from stacking another handler on the
        // button.
        browseTheOfferButton.onClick.RemoveAllListeners();
        browseTheOfferButton.onClick.AddListener(() => {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
            ShowOfferPanel(true);
		});
	}

    ulong GetMoneyRequired() { 
        ulong startingValue = 10000000;
        
        int prestige = Singleton<Player>.Instance.GetPrestige();
        // Examples: prestige 0 gives 10,000,000, prestige 1 gives 40,000,000 and prestige 2 gives
        // 160,000,000. Math.Pow returns a double, which Convert rounds to ulong.
        return prestige == 0 ? startingValue : Convert.ToUInt64(startingValue * Math.Pow(4, prestige));
    }

	void InformationInOfferPanel(GameObject panel) {
		panel.transform.Find("Offer").GetComponent<TextMeshProUGUI>().text = GetOfferText();
        
		Button button1 = panel.transform.Find("Sell").GetComponent<Button>();
		button1.onClick.RemoveAllListeners();
		button1.onClick.AddListener(OnSell);

		Button button2 = panel.transform.Find("Think over the offer").GetComponent<Button>();
		button2.onClick.RemoveAllListeners();
		button2.onClick.AddListener(LogicOfCloseClickInOfferPanel);
	}

    void LogicOfCloseClickInStatePanel(GameObject panel) {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeState);
        // Reopens the state panel without the award animation after closing it.
        ShowStatePanel(false);
	}

    public void ShowOfferPanel(bool showAwardAnimation) {
        // The offer opens only while the Sheikh is visible, which UpdateSheikhAndPanels arranges
        // once the threshold is met.
        if (canShowPanels == false || Singleton<Sheikh>.Instance.IsVisible() == false)
            return;

		Singleton<PanelManager>.Instance.ShowPanel(
			gameObject,
			"Oferta prestiżu",
			Background.Large,
			Panel.PrestigeOffer, 
            showAwardAnimation,
			Direction.Right,			
			panel => { InformationInOfferPanel(panel); },
			panel => {
				Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PrestigeOffer);
                ShowOfferPanel(false);
			},
			null,
			null,
			null,
			false,
			false,
			false,
			showAwardAnimation);

		Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeOffer);
	}

    float GetPercentOfIncreasePriceOfCars(int number)
    {
        // Callers pass the next prestige level, so at prestige 0 the offer shows 50% and at
        // prestige 1 it shows 100%.
        return 50 * number;
    }

    ulong GetCrystalsReward()
    {
        // Example: prestige 0 gives 50 crystals and prestige 3 gives 125.
        return Convert.ToUInt64(50 + Singleton<Player>.Instance.GetPrestige() * 25);
    }

    IEnumerator SellFactory() {
        Singleton<RainOfMoneyAnimation>.Instance.Play(8.75f);

        // The wait is slightly longer than the 8.75-second animation, so the reload starts only
        // after the animation ends.
        yield return new WaitForSeconds(9f);

        // The rewards are read before AddPrestige, so the money and crystals use the level being
        // left and the bonus uses the level being entered.
        Singleton<Player>.Instance.OnPrestigeAdded(GetMoneyReward(), Convert.ToInt64(GetCrystalsReward()), GetPercentOfIncreasePriceOfCars(Singleton<Player>.Instance.GetPrestige() + 1));
        Player.AddPrestige();
        Loading.showPanelInStartFunction = false;
        Singleton<Player>.Instance.Load();

        // Reloading the active scene by name restarts its objects so they pick up the new prestige
        // state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
