/*
 * Builds the list of purchasable bonuses in Start and turns their levels into gameplay
 * multipliers, income estimates and buy-button actions. Start takes the shared BonusesData from
 * Player.Instance, so every method that reads or writes it must run after Start, including the
 * timeWhenBonusToEarningsWillFinish property. The getters pick bonuses by title substring and add
 * up each bonus's own GetImprovement. Some of them then map that sum through the static
 * GetImprovement curve. Buy actions change a Bonus or the shared earnings-bonus end time, then
 * write the change back through SaveBonus or Player.Instance.SaveBonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Bonuses : Singleton<Bonuses>
{
    [HideInInspector]
    public List<Bonus> bonuses;

    private BonusesData bonusesData;
    /// <summary>
    /// The timed-bonus and earning constants serve as case labels in GetUnityActionForBuyButton,
    /// which needs compile-time constants. A bonus's title must equal one of them exactly for its
    /// case to match.
    /// </summary>
    public const string bonusToEarnings = "Bonus do zarobków";
    private const string bonusToEarnings1H = "Bonus do zarobków na 1h";
    private const string bonusToEarnings4H = "Bonus do zarobków na 4h";
    private const string bonusToEarnings8H = "Bonus do zarobków na 8h";
    private const string earningFor1H = "Zarobek za 1h";
    private const string earningFor3H = "Zarobek za 3h";
    private const string earningFor6H = "Zarobek za 6h";
    private const string improvementStorehouse = "Ulepszenie magazynu";
    public const string FASTER_CAR_SELLING_BONUS_KEY = "Szybsza sprzedaż samochodów - permanentnie";
    public const string FASTER_WORKERS_BONUS_KEY = "Szybsi pracownicy - permanentnie";
    /// <summary>
    /// Applied by GetBonusToEarningsPrice while the earnings bonus is active. GetIncome doubles
    /// with its own literal 2, so changing this field does not affect GetIncome.
    /// </summary>
    [HideInInspector]
    public int bonusToEarningsMultiplier = 2;
    [HideInInspector]
    public DateTime timeWhenBonusToEarningsWillFinish 	
	{ 
		get { return bonusesData.timeWhenBonusToEarningsWillFinish; } 
	}

    /// <summary>
    /// Divisor for timed-bonus hours when Testing.Instance.shorterTime is set: 2 hours become 0.002
    /// hours, about 7.2 seconds.
    /// </summary>
    private double powerUpsBoostFeatureMultiplier = 1000.0;

    private void Start()
    {

        // Until this runs, bonusesData is null, and any use of the end-time property or the save
        // calls would throw.
        bonusesData = Player.Instance.bonusesData;
        // Titles are the keys SaveBonus stores under and the text GetBonusIndices searches. They
        // must stay unique and must keep the substrings the getters look for.
        bonuses = new List<Bonus>();
        //Rewarded Video - zwiększ zarobki

        bonuses.Add(
            new Bonus(bonusToEarnings, "Zwiększ zarobki o 100% przez 4 godziny (maks. 8h)", 
            BonusType.BonusToEarnings, BonusPriceType.Advertisement, 0, 1, 100, 0f)
        );

        bonuses.Add(
            new Bonus("Bonus do zarobków - permanentnie", "Zwiększ zarobki o: /1/", 
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5f, 2.5f)
        );

        bonuses.Add(
            new Bonus("Szybsza linia produkcyjna - permanentnie", "Przyspieszenie linii produkcyjnej o: /1/", 
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2f)
        );

        bonuses.Add(
            new Bonus("Czas przygotowania magazynu - permanentnie", "Kupno zmniejsza czas przygotowania produktu", 
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, -5, 2f)
        );

        bonuses.Add(
            new Bonus(FASTER_CAR_SELLING_BONUS_KEY, "Przyspieszenie sprzedaży o: /1/",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5f, 2.2f)
        );

        bonuses.Add(
            new Bonus(FASTER_WORKERS_BONUS_KEY, "Przyspieszenie pracowników o: /1/",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5f, 2.4f)
        );

        bonuses.Add(
            new Bonus("Efektywniejsi pracownicy - permanentnie", "Zwiększenie efektywności pracowników o: /1/",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 15f, 3f)
        );

        bonuses.Add(
            new Bonus("Mnożnik combo zostanie zwiększony - permanentnie", "Zwiększenie mnożnika combo o: /1/",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 2f, 2.8f)
        );

        bonuses.Add(
            new Bonus("Podwójna sprzedaż samochodów - permanentnie", "Sprzedawaj dwa samochody na raz",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 4000, 1,
            1f, 0f)
        );

        bonuses.Add(
            new Bonus("Szybsza budowa budynków - permanentnie", "Buduj budynki szybciej o: /1/",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsAdded, 1, null, 5, 2.6f)
        );

        bonuses.Add(
            new Bonus("Siła kliknięć gracza - do prestiżu", "Kupno zwiększa bonus o: +0.5 kliknięcie",
            BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 15, 10, 0.5f, 1.5f)
        );

        bonuses.Add(
            new Bonus("Siła kliknięć gracza - permanentnie", "Kupno zwiększa bonus o: +0.5 kliknięcie",
            BonusType.Integer, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 60, 10, 0.5f, 1.5f)
        );

        bonuses.Add(
            new Bonus("Zwiększenie jakości stanowisk - do prestiżu", "Kupno zwiększa bonus o: +5%",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 10, 20, 5f, 1.3f)
        );

        bonuses.Add(
            new Bonus("Zwiększenie jakości stanowisk - permanentnie", "Kupno zwiększa bonus o: +5%",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 40, 20, 5f, 1.3f)
        );

        bonuses.Add(
            new Bonus("Czas oceny auta - do prestiżu", "Kupno zmniejsza czas potrzebny do oceny auta o: -3%",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 5, null, -3, 1.5f)
        );

        bonuses.Add(
            new Bonus("Czas oceny auta - permanentnie", "Kupno zmniejsza czas potrzebny do oceny auta o: -3%",
            BonusType.Percent, BonusPriceType.EachSubsequentAmountOfCrystalsIsMultiplied, 15, null, -3, 1.5f)
        );

        bonuses.Add(
            new Bonus(bonusToEarnings1H, "Zwiększ zarobki o 100% przez 1 godzinę",
            BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 10, 1, 1, 0f)
        );

        bonuses.Add(
            new Bonus(bonusToEarnings4H, "Zwiększ zarobki o 100% przez 4 godziny",
            BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 50, 1, 4, 0f)
        );

        bonuses.Add(
            new Bonus(bonusToEarnings8H, "Zwiększ zarobki o 100% przez 8 godzin",
            BonusType.BonusToEarnings, BonusPriceType.FixedNumberOfCrystals, 110, 1, 8, 0f)
        );
    }

    #region Bonusy do zarobków
    /// <summary>
    /// set bonus to earning value
    /// </summary>
	public void AddBonusToEarningsTime(double numberOfHours)
    {
        // An expired end time is first moved to now, so bought hours count from the present. Ended
        // an hour ago plus 2 hours gives now+2h; 30 minutes left plus 2 hours gives now+2.5h.
        if (timeWhenBonusToEarningsWillFinish < DateTime.UtcNow)
        {
            bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;
        }
        bonusesData.timeWhenBonusToEarningsWillFinish = timeWhenBonusToEarningsWillFinish.AddHours(numberOfHours);

        // The countdown coroutine starts only when the panel reports it should show; the data is
        // saved either way.
        if (BonusesPanel.Instance.ShouldShowBonusToEarningsTimeLeft())
        {
            StartCoroutine(BonusesPanel.Instance.UpdateBonusToEarningsTimeLeft());
        }

        Player.Instance.SaveBonuses(bonusesData);
    }

    public float GetBonusToEarnings()
    {
        // Contains matching sums every bonus whose title includes the bonusToEarnings text, which
        // includes the permanent variant and the 1h/4h/8h ones. A sum of 25 gives 1.25.
        return (100f + GetBonusesImprovement(GetBonusIndices(bonusToEarnings))) / 100f;
    }

    /// <summary>
    /// Zwraca zarobek za daną liczbę godzin
    /// </summary>
    /// <param name="hours"></param>
    /// <returns></returns>
	public long GetIncome(int hours)
    {
        CarInformation mostExpensiveCar = Production.Instance.GetMostExpensiveCar();
        float secondsInHour = 3600;
        // Counts cars of the most expensive model built in the given hours: 1 hour with a 40
        // second build time gives 3600/40 = 90. Convert.ToInt64 rounds to nearest, sending halves
        // to the even number.
        long carsAmount = Convert.ToInt64((hours * secondsInHour) / mostExpensiveCar.GetCarConstructionTime());
        // Income is that car count times the car's minimum price, doubled while the earnings bonus
        // is active.
        return mostExpensiveCar.MinPrice() * carsAmount * (BonusToEarningsIsOn() ? 2 : 1);
    }

    public bool BonusToEarningsIsOn()
    {
        // The comparison is inclusive, so the bonus still counts as on at the exact end instant.
        return timeWhenBonusToEarningsWillFinish >= DateTime.UtcNow;
    }

    public long GetBonusToEarningsPrice(long price)
    {
        return price * (BonusToEarningsIsOn() ? bonusToEarningsMultiplier : 1);
    }

    #endregion

    /// <summary>
    /// Magiczna konwersja z jednostek bonusowości na procent polepszenia
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
	public static float GetImprovement(float value)
    {
        int level = 0;
        float result = 1f;

        // Each full 100 units halves the base: 0 gives 1, 100 gives 0.5, 200 gives 0.25.
        while (value >= 100f)
        {
            level++;
            value -= 100f;
            result /= 2f;
        }

        // The remainder interpolates linearly toward the next halving. For 150, result is 0.5 and
        // the remainder is 50, so Lerp(0.5, 0.25, 0.5) = 0.375. Mathf.Lerp clamps its factor to
        // 0..1, so any negative input returns 1.
        return Mathf.Lerp(result, result / 2f, value / 100f);
    }

    public void ResetNonPermanentBonuses()
    {
        foreach (Bonus bonus in bonuses)
        {
            // Non-permanent bonuses with a level are zeroed. Because of the else-if, such a bonus
            // skips the end-date check in the same pass.
            if (bonus.level != 0 && !bonus.isPermanent)
            {
                bonus.level = 0;
                SaveBonus(bonus);
            }

            else if (bonus.endDate > DateTime.UtcNow)
            {
                // An end date still in the future is cleared to tick zero, which lies before any
                // current time, so CanBuy treats that timed bonus as buyable again.
                bonus.endDate = new DateTime(0);
                SaveBonus(bonus);
            }
        }

        // The shared end time also goes to tick zero, which turns BonusToEarningsIsOn off.
        bonusesData.timeWhenBonusToEarningsWillFinish = new DateTime(0);

        Player.Instance.SaveBonuses(bonusesData);
    }
   

    void SaveBonus(Bonus bonus)
    {
        // Levelled types are stored by title in bonusesWithLevels and timed types by title in
        // bonusesWithEndDate. Adding or overwriting by key keeps one entry per title. Any other
        // type changes neither dictionary but still triggers the save below.
        if (bonus.type == BonusType.Integer || bonus.type == BonusType.Percent)
        {
            if (!bonusesData.bonusesWithLevels.ContainsKey(bonus.title))
            {
                bonusesData.bonusesWithLevels.Add(bonus.title, bonus.level);
            }
            else
            {
                bonusesData.bonusesWithLevels[bonus.title] = bonus.level;
            }
        }
        else if (bonus.type == BonusType.BonusToEarnings)
        {
            if (!bonusesData.bonusesWithEndDate.ContainsKey(bonus.title))
            {
                bonusesData.bonusesWithEndDate.Add(bonus.title, bonus.endDate);
            }
            else
            {
                bonusesData.bonusesWithEndDate[bonus.title] = bonus.endDate;
            }
        }

        Player.Instance.SaveBonuses(bonusesData);
    }

    public int GetBonusIndex(string title)
    {
        // Needs an exact title match; FindIndex returns -1 when no bonus has that title.
        return bonuses.FindIndex(bonus => bonus.title == title);
    }

    List<Bonus> GetBonusIndices(string title)
    {
        // Returns the Bonus objects themselves, matched by substring. One prefix therefore gathers
        // both the "- do prestiżu" and "- permanentnie" variants; "Siła kliknięć gracza" yields
        // two entries.
        return bonuses.Where(bonus => bonus.title.Contains(title)).ToList();
    }

    #region GetBonuses

    public float GetReduceTimeOfProductPreparationInStorehouse()
    {
        // The sum is negated before the curve. A negative sum thus maps below 1, while a positive
        // sum would be clamped to 1 by GetImprovement.
        return GetImprovement(-GetBonusesImprovement(GetBonusIndices("Czas przygotowania magazynu")));
    }

    public float GetReduceConstrucionTime()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza budowa budynków")));
    }

    public float GetFasterWorkersMultiplier()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsi pracownicy")));
    }

    public float GetProductionLineSpeed()
    {
        // Turns the shrinking curve value into a speed above 1: a curve value of 0.75 gives 1 +
        // 0.25 = 1.25, and no improvement gives 1.
        return 1f + (1f - GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza linia produkcyjna"))));
    }

    public float GetSpeedingUpCarSales()
    {
        return GetImprovement(GetBonusesImprovement(GetBonusIndices("Szybsza sprzedaż samochodów")));
    }

    public int GetExtraCar()
    {
        // Convert.ToInt32 rounds to nearest with halves going to even, unlike the truncating cast
        // in GetAddedWorkStationQuality: 2.5 becomes 2 and 3.5 becomes 4.
        return Convert.ToInt32(GetBonusesImprovement(GetBonusIndices("Podwójna sprzedaż samochodów")));
    }

    public float GetStrongerWorkersMultiplier()
    {
        // A summed improvement of 30 gives a multiplier of 1.3; an empty match gives 1.
        return (100f + GetBonusesImprovement(GetBonusIndices("Efektywniejsi pracownicy"))) / (100f);
    }

    public int GetComboMultiplier()
    {
        return Convert.ToInt32(GetBonusesImprovement(GetBonusIndices("Mnożnik combo zostanie zwiększony")));
    }

    public float GetPlayersTapingPower()
    {
        return GetBonusesImprovement(GetBonusIndices("Siła kliknięć gracza"));
    }

    public int GetAddedWorkStationQuality()
    {
        // The cast drops the fraction, so 12.5 becomes 12.
        return (int)GetBonusesImprovement(GetBonusIndices("Zwiększenie jakości stanowisk"));
    }

    public float GetReduceQualityControlTime()
    {
        // A sum of -6 gives 0.94; a positive sum would give a factor above 1.
        return (100f + GetBonusesImprovement(GetBonusIndices("Czas oceny auta"))) / 100f;
    }

    #endregion

    private float GetBonusesImprovement(List<Bonus> invokedBonuses)
    {
        float result = 0f;

        for (int i = 0; i < invokedBonuses.Count; i++)
        {
            // Each bonus computes its own contribution and this loop only adds them, so an empty
            // list yields 0.
            result += invokedBonuses[i].GetImprovement();
        }

        return result;
    }

    /// <summary>
    /// Zwraca akcję przycisku zakupu dla danego bonusu
    /// </summary>
    /// <param name="_bonus"></param>
    /// <returns></returns>
    public UnityAction GetUnityActionForBuyButton(Bonus _bonus)
    {
        string bonusTitle = _bonus.title;

        // The timed and earning constants get dedicated actions; every other title falls through
        // to the level-up action below.
        switch (bonusTitle)
        {
            case bonusToEarnings:
                // The delegate captures _bonus, so it reads and changes that bonus's state when
                // the button is pressed, not when the action is built.
                return delegate
                {
                    // The advertised bonus grants a fixed 2 hours per purchase rather than its
                    // feature value.
                    double hours = 2;
                    bool hasShorterTime = Testing.Instance != null && Testing.Instance.shorterTime;
                    if (hasShorterTime)
                        hours /= powerUpsBoostFeatureMultiplier;

                    AddBonusToEarningsTime(hours);

                    // Applies the same extend-from-now rule as AddBonusToEarningsTime, but to the
                    // bonus's own end date, which is the one CanBuy checks.
                    if (_bonus.endDate < DateTime.UtcNow)
                        _bonus.endDate = DateTime.UtcNow;
                    _bonus.endDate = _bonus.endDate.AddHours(hours);

                    AnalyticsEvents.EventsManagerMethods.OnBonusWasBought(bonusToEarnings);
                    AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");
                    BonusesPanel.Instance.OnBonusToEarningsAdWasShown();
                    SaveBonus(_bonus);
                };
            case bonusToEarnings1H:
            case bonusToEarnings4H:
            case bonusToEarnings8H:
                return delegate
                {
                    // Paid timed bonuses take their hours from feature, which Start sets to 1, 4
                    // or 8.
                    double hours = _bonus.feature;
                    bool hasShorterTime = Testing.Instance != null && Testing.Instance.shorterTime;
                    if (hasShorterTime)
                        hours /= powerUpsBoostFeatureMultiplier;

                    AddBonusToEarningsTime(hours);

                    // This end date is reset to now plus the hours rather than extended, while the
                    // shared end time is still extended.
                    _bonus.endDate = DateTime.UtcNow.AddHours(hours);
                    SaveBonus(_bonus);
                };
            case earningFor1H:
            case earningFor3H:
            case earningFor6H:
                return delegate
                {
                    // Adds the bonus's moneyPrice through the Player coroutine; no level or end
                    // date changes.
                    StartCoroutine(Player.AddMoney(0f, _bonus.moneyPrice));
                };
        }

        return delegate
        {
            if (_bonus.title.Contains(improvementStorehouse))
                Singleton<ProductionController>.Instance.UpdateQuickButtonsForAllStands();
            // The level rises by one per purchase; SaveBonus stores it, and the panel gets the
            // bonus's list index to animate.
            _bonus.level++;
            SaveBonus(_bonus);
            BonusesPanel.Instance.AddBonusToAnimate(this.bonuses.IndexOf(_bonus));
        };
    }

    /// <summary>
    /// Sprawdza czy bonus może zostać jeszcze raz zakupiony
    /// </summary>
    /// <param name="bonus"></param>
    /// <returns></returns>
    public bool CanBuy(Bonus bonus)
    {
        if (bonus.title == bonusToEarnings || bonus.title == bonusToEarnings1H || bonus.title == bonusToEarnings4H || bonus.title == bonusToEarnings8H)
        {
            // Timed bonuses can be bought again only after their own end date has passed.
            return (bonus.endDate < DateTime.UtcNow);
        }

        if (bonus.title == earningFor1H || bonus.title == earningFor3H || bonus.title == earningFor6H)
            return true;

        // && binds tighter than ||, so this reads (has maxLevel and level is below it) or not
        // isMaxLevel. Either condition alone allows a purchase.
        return (bonus.maxLevel.HasValue && bonus.level < bonus.maxLevel.Value || !bonus.isMaxLevel);
    }
}
