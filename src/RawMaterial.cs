using System;

/// <summary>
/// The raw material of one stand, kept in the storehouse. The id is the number of the stand that
/// uses it; the quantity is what is left for that stand.
/// </summary>
public class RawMaterial
{
    public int id;
    public int quantity;
    public long price; // cena jednej sztuki surowca bez znizek

    public RawMaterial(int id, int quantity, long price)
    {
        this.id = id;
        this.quantity = quantity;
        this.price = price;
    }

    /// <summary>
    /// The quick upgrade of raw material prices and the kite power-up both lower the price. For
    /// example, -2% and a 20% power-up give 0.98 * 0.8 = 0.784.
    /// </summary>
    public static float GetDiscountFactor()
    {
        return Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.RawMaterialPrices, false, false) *
               Singleton<PowerupsController>.Instance.GetCheaperRawMaterialsFactor();
    }

    /// <summary>
    /// Price of one unit. With basePrice the list price is returned, from which the value of cars
    /// is counted; without it the discounts the player pays with are applied.
    /// </summary>
    public long GetPrice(bool basePrice)
    {
        if (basePrice)
            return price;
        return Convert.ToInt64(price * GetDiscountFactor());
    }
}
