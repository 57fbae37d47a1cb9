/*
 * Keeps a promotional offer's claimed flag and first show time in PlayerPrefs under keys built
 * from offerID, so Init must run before the other methods that use those keys. If the offer is
 * unclaimed and the stored time has passed, Init asks for the offer to be shown after 120 seconds.
 * A click opens the link, grants 50 crystals and saves the claim.
 */
using UnityEngine;

public class NewGameOffer : MonoBehaviour
{
	private const int CrystalReward = 50;

	public string offerID;

	public string offerHyperLink;

	private bool claimed = false;

	private string key;

	private string timeKey;

	private float TimeToShow = 120f;

	public void Init(System.DateTime showTime)
	{
		key = offerID + "claimed";

		timeKey = offerID + "showDateTime";

		if (PlayerPrefs.HasKey(key))
		{
			claimed = PlayerPrefs.GetInt(key) == 1;
			if (claimed)
			{
				Hide();
				return;
			}
		}
		if (PlayerPrefs.HasKey(timeKey))
		{
			// A saved time overrides the argument, so the first show time passed in stays fixed
			// across sessions.
			showTime = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(timeKey)));
		}
		else
		{
			PlayerPrefs.SetString(timeKey, showTime.ToBinary().ToString());
		}
		// A time still in the future schedules nothing until a later Init.
		if (showTime <= System.DateTime.Now)
		{
			Singleton<Invoker>.Instance.ShowMethodAfterDelay(delegate
			{
				OurNewGamesOffer.ShowGameOffer(offerID);
			}, TimeToShow);
		}
	}

	public void ClickOnOffer()
	{
		// The claimed guard stops repeated clicks from granting crystals again.
		if (claimed)
			return;
		
		Application.OpenURL(offerHyperLink);

		Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();

		Player.AddCrystals(CrystalReward, AnalyticsEvents.SourceOfCrystalEarnings.DownloadOurGame);

		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(CrystalReward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);

		claimed = true;

		PlayerPrefs.SetInt(key, 1);

		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(value: true);
	}

	public void Hide()
	{
		gameObject.SetActive(value: false);
	}

	public void SetDownloaded()
	{
		claimed = true;
		PlayerPrefs.SetInt(key, 1);
		Hide();
	}

	public void SetUGAVDefferTimer()
	{
		// The saved show time moves on by a day, so Init shows the offer again only after it.
		PlayerPrefs.SetString(timeKey, System.DateTime.Now.AddDays(1).ToBinary().ToString());
		Hide();
	}
}
