using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;

public class MerchantPanel : Singleton<MerchantPanel>
{
    [HideInInspector] public bool isVisible;


    List<ParkingCar> ParkingCars;
    /// <summary>
    /// Set together in ShowPanel and then read by GetOfferText and AcceptOffer, so the paid amount
    /// is the price of the cars offered when the panel opened, not a fresh total.
    /// </summary>
    long Price;

    public void ShowPanel()
    {
        // Passes a random value between 0.1 and 0.5 to the parking, so each showing can offer a
        // different selection of cars.
        ParkingCars = Singleton<Parking>.Instance.GetRandomParkingCars(Random.Range(0.1f, 0.5f));
        Price = Singleton<Parking>.Instance.GetPriceOfCars(ParkingCars);

        // The first delegate wires up the panel's text and buttons. The last one runs when the
        // panel closes and hides the merchant and clears isVisible.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Oferta", Background.LargeMovedToLeft, Panel.Merchant, true, Direction.Left, delegate (GameObject panel)
        {
            panel.transform.Find("Offer").GetComponent<TextMeshProUGUI>().text = GetOfferText();
            panel.transform.Find("Yes").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant);
                // The panel is closed before the sale, and both buttons close it the same way.
                AcceptOffer();
            });
            panel.transform.Find("No").GetComponent<Button>().onClick.AddListener(() => Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant));
        },
        null, null, null,
        delegate ()
        {
            Singleton<Merchant>.Instance.Hide();
            isVisible = false;
        }, false, false, false, true);

        isVisible = true;
    }

    void AcceptOffer()
    {
        Player.AddMoney(Price, 0f);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(Price, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);

        foreach (ParkingCar parkingCar in ParkingCars)
        {
            // Each car is flagged before it is passed to SellCar.
            parkingCar.soldToMerchant = true;
            Singleton<CarSeller>.Instance.SellCar(parkingCar);
        }
    }

    string GetOfferText()
    {
        string text = LocalizationManager.GetTextTranslation("Widzę, że na twoim parkingu zalega trochę samochodów. Jeśli potrzebujesz łatwej gotówki, to mogę kupić od ciebie /1/ ");
        // Replace returns the text unchanged when the translation has no such placeholder.
        text = text.Replace("/1/", ParkingCars.Count.ToString());
        text = text.Replace("/2/", DisplayedAmount.GetDisplayedAmount(Price));
        return text;
    }
}
