/*
 * Holds whether an offer was already shown and when it became available.
 */
using System;

public class GreatOfferData
{
    public bool offerWasShownBefore;
    public DateTime offerWasAvailable;
}
