using System;

public class BuyingCrystalsData
{
	/// <summary>
	/// Ads watched for free crystals since the last wait began.
	/// </summary>
	public int adWasWatched;
	public DateTime canReceiveFreeCrystals;
}
