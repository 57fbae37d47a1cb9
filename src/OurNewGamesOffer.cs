using UnityEngine;
using System;
using System.Linq;

public class OurNewGamesOffer : Singleton<OurNewGamesOffer>
{
    [SerializeField]
    NewGameOffer[] androidOffers;
	[SerializeField]
	NewGameOffer[] iosOffers;

    /// <summary>
    /// One delay per shuffled slot, indexed by position, so androidOffers can hold at most two
    /// entries or Start throws IndexOutOfRangeException.
    /// </summary>
    int[] offerShowDays = new int[2] { 2, 4 };

    void Start()
    {
        var rnd = new System.Random();
        // Sorting by a random key shuffles the offers, so which game gets the 2-day slot and which
        // the 4-day slot varies per launch.
        androidOffers = androidOffers.OrderBy(offer => rnd.Next()).ToArray();
        for (int i = 0; i < androidOffers.Length; i++)
        {
            // In test mode the same numbers count as minutes instead of days.
            var date = Testing.ShouldShowGamesOfferFaster() ? DateTime.Now.AddMinutes(offerShowDays[i]) : DateTime.Now.AddDays(offerShowDays[i]);
            androidOffers[i].Init(date);
        }
    }

    public static void HandleOnCurrentOfferClose(string offerID)
    {
        // First throws InvalidOperationException when no offer has this id.
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).Hide();
    }

    public static void HandleOnAllOffersClose(string offerID)
    {
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).Show();
    }

    public static void ShowGameOffer(string offerID)
    {
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).Show();
    }

    public static void HandleOnGameDeclined(String offerID)
    {
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).SetUGAVDefferTimer();
    }

    public static void HandleOnGameAccepted(String offerID)
    {
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).SetUGAVDefferTimer();
    }

    public static void HandleOnGameInstalled(String offerID)
    {
        Instance.androidOffers.First(offer => offer.offerID.Equals(offerID)).SetDownloaded();
    }
}
