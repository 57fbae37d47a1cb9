/*
 * Schedules the game's local push notifications and, on the next launch, grants the rewards for
 * any that would have fired while the player was away. Set cancels every pending notification,
 * rebuilds the shared dataFromPlayer dictionary of per-type delays in seconds, schedules one
 * notification for each of four types and saves the data through Player. On startup, OnStart waits
 * for the offline-income event, reloads that saved data and compares each stored delay against the
 * seconds spent offline. A type whose delay was exceeded opens its reward panel.
 */
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;
using DG.Tweening;
using I2.Loc;
using Assets.Scripts.Production_line;
using UnityEngine;

public class Notifications : Singleton<Notifications>
{
    public const int moneyReward      = 500000;
    public const int crystalsReward   = 200;
    public const int minFreeCrystalsReward = 10;
    public const int maxFreeCrystalsReward = 30;
    
    private const string appName = "Idle Sweet Bakery";
    private const string errorMessage = "Unknown notification type";

    private Color      color      = new Color(0f, 0.6f, 1f);
    /// <summary>
    /// Holds the delays from the last Set and the rolled free-crystal amount. OnStart replaces it
    /// with the player's saved instance, so later Set calls write into and save that object.
    /// </summary>
    private NotificationsData dataFromPlayer = new NotificationsData();

    public int freeCrystalsReward  => dataFromPlayer.freeCrystalsReward;

    public void Set()
    {
        // The dictionary is cleared before scheduling because each scheduler uses Dictionary.Add,
        // which throws if a key from a previous Set is still present.
        NotificationManager.CancelAll();
        dataFromPlayer.timeLeftToShowNotifications.Clear();

        DailyLoginNotification();
        LackOfBoxesNotification();
        PlayerHasNotLoggedForDaysNotification();
        FreeCrystalsNotification();

        // The save has to come after all four schedulers, so the stored delays match the
        // notifications that were actually sent.
        Singleton<Player>.Instance.SaveNotifications(dataFromPlayer);
    }

    private void Start()
    {
        NotificationManager.CancelAll();
        // Reward checks wait for this event rather than running in Start, so the offline-seconds
        // value is read only after the offline-income panel has closed or been skipped.
        EventManager.AddListener("offlineIncomePanelWasClosedOrNotShown", OnStart);
    }

    private void OnStart()
    {
        dataFromPlayer = Singleton<Player>.Instance.notificationsData;
        
        // An empty dictionary means Set never saved any delays, so there is nothing to compare
        // against.
        if(dataFromPlayer.timeLeftToShowNotifications.Count == 0)
            return;

        // Being offline longer than the stored delay means that notification would already have
        // fired. For example, an absence longer than 259200 seconds (three days) exceeds the
        // stored delay and earns the money-and-crystals reward.
        if(Singleton<OfflineIncomeManager>.Instance.lastSecondsOffline > dataFromPlayer.timeLeftToShowNotifications[NotificationType.PlayerHasNotLoggedForDays])
            Singleton<Congratulations>.Instance.ShowPanel(CongratulationsType.ReceivedMoneyAndCrystals, null, AddMoneyAndCrystals, true);
        
        if(dataFromPlayer.timeLeftToShowNotifications.ContainsKey(NotificationType.LackOfBoxes)
           && Singleton<OfflineIncomeManager>.Instance.lastSecondsOffline > dataFromPlayer.timeLeftToShowNotifications[NotificationType.LackOfBoxes])
            Singleton<RawMaterials>.Instance.ShowPanel(true, true);
        
        if(dataFromPlayer.timeLeftToShowNotifications.ContainsKey(NotificationType.FreeCrystals)
           && Singleton<OfflineIncomeManager>.Instance.lastSecondsOffline > dataFromPlayer.timeLeftToShowNotifications[NotificationType.FreeCrystals])
            Singleton<Congratulations>.Instance.ShowPanel(CongratulationsType.ReceivedCrystals, null, AddCrystals, true);
    }

    private void LackOfBoxesNotification()
    {
        float time = Singleton<RawMaterials>.Instance.GetMaxOfflineTime();
        
        // In testing mode the delay is shortened fiftyfold, so a 5000-second limit becomes 100
        // seconds.
        if(Singleton<Testing>.Instance.shorterTime)
            time /= 50;
        
        dataFromPlayer.timeLeftToShowNotifications.Add(NotificationType.LackOfBoxes, time);
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(time), appName, GetMessage(NotificationType.LackOfBoxes), color, NotificationIcon.Return, false);
    }

    private void PlayerHasNotLoggedForDaysNotification()
    {
        double time = 3;
        // Testing mode keeps the count of 3 but measures it in minutes instead of days, so "/1/"
        // in the message still reads 3.
        TimeSpan timeSpan = Singleton<Testing>.Instance.shorterTime ? TimeSpan.FromMinutes(time) : TimeSpan.FromDays(time);
        
        dataFromPlayer.timeLeftToShowNotifications.Add(NotificationType.PlayerHasNotLoggedForDays, (float)timeSpan.TotalSeconds);
        NotificationManager.SendWithAppIcon(timeSpan, appName, GetMessage(NotificationType.PlayerHasNotLoggedForDays).Replace("/1/", time.ToString()), color, NotificationIcon.Clock, false);
    }
    
    private void AddMoneyAndCrystals()
    {
        // The call is repeated before each grant, so each one appears to suppress the animation
        // for just the next payment.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddMoney(moneyReward);

        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(crystalsReward, AnalyticsEvents.SourceOfCrystalEarnings.Notification);
    }

    private void AddCrystals()
    {
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(freeCrystalsReward, AnalyticsEvents.SourceOfCrystalEarnings.Notification);
    }
    
    private void DailyLoginNotification()
    {
        double time = Singleton<DailyLogin>.Instance.GetTimeInSecondsWhenPlayerCanCollectReward();
        dataFromPlayer.timeLeftToShowNotifications.Add(NotificationType.DailyLogin, (float)time);
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(time), appName, GetMessage(NotificationType.DailyLogin), color, NotificationIcon.Dollar, false);
    }

    private void FreeCrystalsNotification()
    {
        // The integer overload of Random.Range excludes its maximum, so the reward is 10 to 29.
        dataFromPlayer.freeCrystalsReward          = UnityEngine.Random.Range(minFreeCrystalsReward, maxFreeCrystalsReward);
        float time = UnityEngine.Random.Range(1f, 12f);
        
        if(Singleton<Testing>.Instance.shorterTime)
            time *= 10;
        
        // Normally this gives 1 to 12 hours. In testing mode the value is first multiplied by 10
        // and then read as seconds, giving 10 to 120 seconds.
        TimeSpan timeSpan = Singleton<Testing>.Instance.shorterTime ? TimeSpan.FromSeconds(time) : TimeSpan.FromHours(time);
        
        dataFromPlayer.timeLeftToShowNotifications.Add(NotificationType.FreeCrystals, (float)timeSpan.TotalSeconds);
        // The displayed amount is the one just stored in dataFromPlayer, which AddCrystals later
        // grants through freeCrystalsReward.
        NotificationManager.SendWithAppIcon(timeSpan, appName, GetMessage(NotificationType.FreeCrystals).Replace("/1/", DisplayedAmount.GetDisplayedAmount(dataFromPlayer.freeCrystalsReward)), color, NotificationIcon.Dollar, false);
    }

    private String GetMessage(NotificationType notificationType)
    {
        // Each Polish string is a lookup key for LocalizationManager. The "/1/" placeholders are
        // replaced by the callers after translation, while "/2/" is replaced here with the crystal
        // reward.
        switch (notificationType)
        {
            case NotificationType.DailyLogin: return LocalizationManager.GetTextTranslation("Odbierz swoją codzienną nagrodę!");
            case NotificationType.PlayerHasNotLoggedForDays: return LocalizationManager.GetTextTranslation("Chłopacy, mamy wolne, nie widziałem szefa przez /1/ dni!").Replace("/2/", DisplayedAmount.GetDisplayedAmount(crystalsReward));
            case NotificationType.LackOfRawMaterials: return LocalizationManager.GetTextTranslation("Szefie, nudzimy się. Dokup nam trochę surowców.");
            case NotificationType.FreeCrystals: return LocalizationManager.GetTextTranslation(GetFreeCrystalsMessage());
            case NotificationType.LackOfBoxes: return LocalizationManager.GetTextTranslation("Uwaga, skrzynki są pełne. Wejdź i odbierz swój zarobek.");
            // Any other type throws, so only the listed types can be scheduled.
            default: throw new Exception(errorMessage);
        }
    }

    private String GetFreeCrystalsMessage()
    {
        List<String> a = new List<String>()
        {
            "Odbierz premię: /1/ kryształów!",
            "Czeka na Ciebie prezent: /1/ kryształów!",
            "Dziękujemy, że jesteś z nami: /1/ kryształów!",
            "Doskonale Ci idzie, oto prezent: /1/ kryształów!",
            "Czas na rozwój, odbierz: /1/ kryształów!",
            "Prezent od JalriRen: /1/ kryształów!",
            "Zwrot podatku, otrzymujesz: /1/ kryształów",
            "Szef miesiąca, otrzymujesz: /1/ kryształów",
            "Sprzedałeś złote auto, odbierz: /1/ kryształów",
            "Wygrałeś plebiscyt, nagroda: /1/ kryształów"
        };
        
        // The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
        // chosen. The chosen template is translated by GetMessage.
        return a[UnityEngine.Random.Range(0, a.Count)];
    }
}
