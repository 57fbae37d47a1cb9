/*
 * Holds the merchant's next appearance time and whether it has been chosen.
 */
using System;

public class MerchantData
{
    public DateTime nextDateTimeOfAppearance;
    public bool dateWasSelected;
}
