/// <summary>
/// Plain data holder whose one flag records whether the reward was collected.
/// </summary>
public class RedeemCodeData
{
    public bool rewardWasCollected;
}
