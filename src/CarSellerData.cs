/// <summary>
/// Plain data record of car-selling state: active flag, next car id, remaining time, reduction
/// flag.
/// </summary>
public class CarSellerData {
    public bool isCurrentlySellingCar;
    public int nextCarId;
    public float timeLeft;
    public bool sellingTimeWasReduced;
}
