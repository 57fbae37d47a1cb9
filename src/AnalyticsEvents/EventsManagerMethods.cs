/*
 * Reports purchases, panel displays, ad views and button presses to analytics through
 * EventsManager.SendAnalyticsEvent. Most methods concatenate their argument into a fixed phrase,
 * so each distinct value becomes its own event name, while the piggy-bank method keeps one name
 * and passes its amount as a parameter.
 */
namespace AnalyticsEvents
{
    public class EventsManagerMethods
    {
        public static void OnBonusWasBought(string bonusName)
        {
            // A null name concatenates as empty in C#, sending "On bonus was bought " with a
            // trailing space.
            EventsManager.SendAnalyticsEvent("On bonus was bought " + bonusName);
        }

        public static void OnPanelWasShown(string panelName)
        {
            // The name goes before the phrase, so "Shop" yields "Shop panel was shown".
            EventsManager.SendAnalyticsEvent(panelName + " panel was shown");
        }

        public static void OnPiggyBankCrystalsWereBought(int crystals)
        {
            // The count is sent under the key "crystals", so every amount shares the event name
            // "Piggy bank".
            EventsManager.SendAnalyticsEvent("Piggy bank", new System.Collections.Generic.Dictionary<string, object>
            {
                {
                    "crystals",
                    crystals
                }
            });
        }

        public static void OnAdWasWatched(string placement)
        {
            EventsManager.SendAnalyticsEvent("On ad was watched in " + placement);
        }

        public static void OnTrainingPointsBought()
        {
            EventsManager.SendAnalyticsEvent("On training points bought");
        }

        public static void OnQuickUpgradeWasBought(string upgradeName)
        {
            EventsManager.SendAnalyticsEvent("On quick upgrade was bought " + upgradeName);
        }

        public static void OnUpgradeOfCarWasBought(string upgradeName)
        {
            EventsManager.SendAnalyticsEvent("On car upgrade was bought " + upgradeName);
        }

        public static void OnBuyingCrystalsPanelWasShown(bool openedFromTopBar)
        {
            // The flag is negated, so false reports the bonuses-panel button and true reports the
            // top bar.
            EventsManager.SendAnalyticsEvent("Buying crystals panel was opened by " + ((!openedFromTopBar) ? "button in bonuses panel" : "button in top bar"));
        }

        public static void OnFreeCrystalsButtonWasPressed()
        {
            EventsManager.SendAnalyticsEvent("Free crystals button was pressed");
        }

        public static void OnSecondBoxWasBought()
        {
            EventsManager.SendAnalyticsEvent("Second box was bought");
        }
    }
}
