/*
 * Copies a player's progress from PlayerPrefs entries stored under older keys into the current
 * save stores. LoadOldData copies simple values straight into SaveGame, then runs a fixed series
 * of loaders; each builds one data object and passes it to a Player save method. The static
 * dataFromFile field is shared state: LoadDataFromFile fills it, and LoadProduction and GetWorker
 * (through LoadHumanResources) read its gameTime, so they must run after it. Dates are stored as
 * the decimal text of DateTime.ToBinary and read back through StringToDateTime. After the caller's
 * callback runs, SaveGame is committed at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.Production_line.OfflineIncome;
using Fabric.Crashlytics;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;

public class ImportData
{
    /// <summary>
    /// PlayerPrefs key whose non-empty value marks that old data exists to import.
    /// </summary>
    public const string nick = "Nick";

    /// <summary>
    /// Marker text that the old data uses for true; every boolean flag read here is compared
    /// against it.
    /// </summary>
    private const string Yes = "tak";
    
    /// <summary>
    /// Starts as a freshly constructed instance. LoadDataFromFile replaces it only when the
    /// "dataFromFile" key exists; otherwise later readers see the default values.
    /// </summary>
    private static DataFromFile dataFromFile = new DataFromFile();

    /// <summary>
    /// A stored but empty nick counts as no old data, the same as a missing key.
    /// </summary>
    public static bool IsOldDataAvailable()
    {
        return PlayerPrefs.HasKey(nick) && !string.IsNullOrEmpty(PlayerPrefs.GetString(nick));
    }

    /// <summary>
    /// Copies each old value only when its key exists, except the nick, which is always written.
    /// Then it runs the loaders in a fixed order. LoadDataFromFile must come before LoadProduction
    /// and LoadHumanResources, because both read dataFromFile.gameTime. The callback runs before
    /// the forced commit.
    /// </summary>
    public static void LoadOldData(UnityEngine.Events.UnityAction callback)
    {
        SaveGame.SaveString("nick", PlayerPrefs.GetString("Nick"), false);
        // Keeps a copy of the nick under a second key.
        PlayerPrefs.SetString("Nick was saved", PlayerPrefs.GetString("Nick"));
        if (PlayerPrefs.HasKey("kraj"))
        {
            SaveGame.SaveString("countryCode", PlayerPrefs.GetString("kraj"), false);
        }
        if (PlayerPrefs.HasKey("Spolka"))
        {
            SaveGame.SaveString("company", PlayerPrefs.GetString("Spolka"), false);
        }
        // extraCoins is added to each of the three money totals below. For example, Monety 1000
        // and subassembliesEarnings 250 save money as 1250, and TotalCoins 5000 saves earnedMoney
        // as 5250.
        ulong extraCoins = 0;
        if (PlayerPrefs.HasKey("subassembliesEarnings"))
        {
            // If the text does not parse, TryParse leaves extraCoins at 0.
            ulong.TryParse(PlayerPrefs.GetString("subassembliesEarnings"), out extraCoins);
        }
        ulong coins = 0;
        if (PlayerPrefs.HasKey("Monety"))
        {
            // If Monety exists but does not parse, coins is 0 and money is saved as extraCoins
            // alone.
            ulong.TryParse(PlayerPrefs.GetString("Monety"), out coins);
            SaveGame.SaveUlong("money", coins + extraCoins, false);
        }
        ulong totalCoins = 0;
        if (PlayerPrefs.HasKey("TotalCoins"))
        {
            ulong.TryParse(PlayerPrefs.GetString("TotalCoins"), out totalCoins);
            SaveGame.SaveUlong("earnedMoney", totalCoins + extraCoins, false);
        }
        ulong totalCoinsCurrentPrestige = 0;
        if (PlayerPrefs.HasKey("totalCoinsCurrentPrestige"))
        {
            ulong.TryParse(PlayerPrefs.GetString("totalCoinsCurrentPrestige"), out totalCoinsCurrentPrestige);
            SaveGame.SaveUlong("earnedMoneyCurrentPrestige", totalCoinsCurrentPrestige + extraCoins, false);
        }
        if (PlayerPrefs.HasKey("WalutaString"))
        {
            // Convert.ToInt64 throws on non-numeric text. Nothing here catches it, so the
            // exception would leave LoadOldData before the loaders and the callback run.
            SaveGame.SaveLong("crystals", Convert.ToInt64(PlayerPrefs.GetString("WalutaString")), false);
        }
        if (PlayerPrefs.HasKey("FaniString"))
        {
            SaveGame.SaveLong("fans", Convert.ToInt64(PlayerPrefs.GetString("FaniString")), false);
        }
        if (PlayerPrefs.HasKey("PrestigeLevel"))
        {
            SaveGame.SaveInt("prestige", PlayerPrefs.GetInt("PrestigeLevel"), false);
        }
        if (PlayerPrefs.HasKey("wzrostWartosciPojazdow"))
        {
            // The old value is a space-separated list of percentages that gets summed. For
            // example, "2.5 3 1.5" saves 7. float.Parse uses the current culture's number format.
            string[] percentages = PlayerPrefs.GetString("wzrostWartosciPojazdow").Split(new char[]
            {
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            float percentSum = 0f;
            for (int i = 0; i < percentages.Length; i++)
            {
                percentSum += float.Parse(percentages[i]);
            }
            SaveGame.SaveFloat("percentOfIncreasePriceOfCars", percentSum, false);
        }
        if (PlayerPrefs.HasKey("parking"))
        {
            // The parking entry is JSON and is deserialized straight into ParkingData.
            Singleton<Player>.Instance.SaveParking(Newtonsoft.Json.JsonConvert.DeserializeObject<ParkingData>(PlayerPrefs.GetString("parking")));
        }
        LoadBonuses();
        LoadMailbox();
        LoadDailyLogin();
        LoadTasks();
        LoadTutorial();
        LoadAchievements();
        LoadSettings();
        LoadDataFromFile();
        LoadProduction();
        LoadHumanResources();
        // The callback runs while the imported values may still be uncommitted; the forced commit
        // follows it.
        callback();
        Singleton<SaveGame>.Instance.ForceInstantCommit();
    }

    /// <summary>
    /// Uses each achievement's target text as its old PlayerPrefs key. The stored level is reduced
    /// by one, and a missing level defaults to 1, so it becomes 0; for example, a stored 3 becomes
    /// level 2. The amount comes from the key plus "ilosc" and defaults to "0".
    /// </summary>
    private static void LoadAchievements()
    {
        AchievementsData achievementsData = Achievements.GetAchievementsData();
        foreach (Achievement achievement in achievementsData.achievements)
        {
            string oldKey = achievement.target;
            // Old keys for these two groups of targets differ from the current targets by the text
            // substitutions below.
            if (oldKey.EndsWith("pracowników"))
            {
                oldKey = oldKey.Replace("x", "15");
            }
            else if (oldKey.EndsWith("produkcyjną"))
            {
                oldKey = oldKey.Replace("linię", "linie");
            }
            achievement.level = PlayerPrefs.GetInt(oldKey, 1) - 1;
            achievement.amount = Convert.ToInt64(PlayerPrefs.GetString(oldKey + "ilosc", "0"));
        }
        Singleton<Player>.Instance.SaveAchievements(achievementsData);
    }

    /// <summary>
    /// True when collectedAt falls inside the 24-hour window that ends at the current evening time.
    /// The window excludes its start and includes its end.
    /// </summary>
    private static bool RewardWasCollectedToday(DateTime collectedAt)
    {
        DateTime eveningDateTime = PeriodOfTime.GetEveningDateTime();
        return eveningDateTime.AddDays(-1.0) < collectedAt && collectedAt <= eveningDateTime;
    }

    /// <summary>
    /// Builds a BonusesData with two kinds of entries: levelled bonuses taken from old integer
    /// keys, and timed earnings bonuses taken from old end dates. It then derives when the earnings
    /// bonus finishes.
    /// </summary>
    private static void LoadBonuses()
    {
        BonusesData bonusesData = new BonusesData();
        bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;

        // Each pair maps the current bonus name (key) to its old PlayerPrefs key (value). Only old
        // keys that are present are copied, as integer levels.
        foreach (KeyValuePair<string, string> keyValuePair in new Dictionary<string, string>
        {
            {
                "Siła kliknięć gracza - do prestiżu",
                "Siła tapnięć gracza"
            },
            {
                "Siła kliknięć gracza - permanentnie",
                "Siła tapnięć gracza permanentna"
            },
            {
                "Zwiększenie jakości stanowisk - do prestiżu",
                "Ulepszenie stanowisk"
            },
            {
                "Zwiększenie jakości stanowisk - permanentnie",
                "Ulepszenie stanowisk permanentne"
            },
            {
                "Ulepszenie magazynu - do prestiżu",
                "Ulepszenie magazynu"
            },
            {
                "Ulepszenie magazynu - permanentnie",
                "Ulepszenie magazynu permanentne"
            },
            {
                "Szybsza sprzedaż samochodów - do prestiżu",
                "Szybsza sprzedaż"
            },
            {
                "Szybsza sprzedaż samochodów - permanentnie",
                "Szybsza sprzedaż permanentnie"
            },
            {
                "Zmniejszenie ceny surowców - do prestiżu",
                "Zmniejszenie ceny surowców"
            },
            {
                "Zmniejszenie ceny surowców - permanentnie",
                "Zmniejszenie ceny surowców permanentnie"
            },
            {
                "Więcej fanów z zadań - do prestiżu",
                "Więcej fanów z zadań"
            },
            {
                "Więcej fanów z zadań - permanentnie",
                "Więcej fanów z zadań permanentnie"
            },
            {
                "Zmniejsz czas budowy - do prestiżu",
                "Zmniejsz czas budowy"
            },
            {
                "Zmniejsz czas budowy - permanentnie",
                "Zmniejsz czas budowy permanentnie"
            }
        })
        {
            if (PlayerPrefs.HasKey(keyValuePair.Value))
            {
                bonusesData.bonusesWithLevels.Add(keyValuePair.Key, PlayerPrefs.GetInt(keyValuePair.Value));
            }
        }
        // The keys read below end in 4, 8 and 12, which is hoursStep times (i + 1).
        List<string> earningsBonusNames = new List<string>
        {
            "Bonus do zarobków na 4h",
            "Bonus do zarobków na 8h",
            "Bonus do zarobków na 12h"
        };
        int hoursStep = 4;
        for (int i = 0; i < earningsBonusNames.Count; i++)
        {
            string endDateKey = "dataZakonczeniaProfit" + (hoursStep * (i + 1)).ToString();

            try
            {
                if (PlayerPrefs.HasKey(endDateKey))
                {
                    // Only the first two durations get their own entries. The 12-hour bonus is
                    // merged into the 8-hour entry below.
                    if (i < earningsBonusNames.Count - 1)
                    {
                        bonusesData.bonusesWithEndDate.Add(earningsBonusNames[i], StringToDateTime(PlayerPrefs.GetString(endDateKey)));
                    }
                    else if (bonusesData.bonusesWithEndDate.ContainsKey(earningsBonusNames[i - 1]))
                    {
                        // Adds the 12-hour bonus's remaining time to the 8-hour entry. For
                        // example, 8h ending in 3 hours and 12h ending in 5 hours leave the 8h
                        // entry ending 8 hours from now.
                        double hours = (StringToDateTime(PlayerPrefs.GetString(endDateKey)) - DateTime.UtcNow).TotalHours;
                        bonusesData.bonusesWithEndDate[earningsBonusNames[i - 1]] = bonusesData.bonusesWithEndDate[earningsBonusNames[i - 1]].AddHours(hours);
                    }
                    else
                    {
                        // With no 8-hour entry, the 12-hour end date is stored under the 8-hour
                        // name unchanged.
                        bonusesData.bonusesWithEndDate.Add(earningsBonusNames[i - 1], StringToDateTime(PlayerPrefs.GetString(endDateKey)));
                    }
                }
            }
            catch (System.Exception e)
            {
                // A bad date skips only that bonus, and the loop continues with the next duration.
                Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(endDateKey), e.StackTrace);
            }
        }
        // The finish time becomes now plus the sum of each entry's remaining hours. For example,
        // entries ending in 2h and 4h give now + 6h. An entry already past its end date subtracts
        // its overdue hours.
        bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;
        foreach (KeyValuePair<string, DateTime> bonus in bonusesData.bonusesWithEndDate)
        {
            bonusesData.timeWhenBonusToEarningsWillFinish = bonusesData.timeWhenBonusToEarningsWillFinish.AddHours((bonus.Value - DateTime.UtcNow).TotalHours);
        }
        try
        {
            if (PlayerPrefs.HasKey("dataZakonczeniaBonusDoZarobkow"))
            {
                bonusesData.bonusesWithEndDate.Add("Bonus do zarobków", StringToDateTime(PlayerPrefs.GetString("dataZakonczeniaBonusDoZarobkow")));
                // When this key is present, the summed time is replaced by the last value in the
                // dictionary's enumeration order.
                bonusesData.timeWhenBonusToEarningsWillFinish = bonusesData.bonusesWithEndDate.Values.ToList<DateTime>().Last<DateTime>();
            }
        }
        catch (System.Exception e2)
        {
            Crashlytics.RecordCustomException(e2.Message, "Could not parse: " + PlayerPrefs.GetString("dataZakonczeniaBonusDoZarobkow"), e2.StackTrace);
        }
        Singleton<Player>.Instance.SaveBonuses(bonusesData);
    }

    /// <summary>
    /// Deserializes the JSON snapshot into the shared dataFromFile and passes its parts to Player.
    /// It also derives the era from that snapshot. Nothing is saved when the key is absent.
    /// </summary>
    private static void LoadDataFromFile()
    {
        if (PlayerPrefs.HasKey("dataFromFile"))
        {
            dataFromFile = Newtonsoft.Json.JsonConvert.DeserializeObject<DataFromFile>(PlayerPrefs.GetString("dataFromFile"));
            Singleton<Player>.Instance.SaveDateTime(dataFromFile.gameTime);
            Singleton<Player>.Instance.SaveProductionController(dataFromFile.productionController);
            Singleton<Player>.Instance.SaveStorehouse(dataFromFile.storehouse);
            EraData eraData = new EraData();
            eraData.era = GetEra(dataFromFile);
            Singleton<Player>.Instance.SaveEra(eraData);
            Singleton<Player>.Instance.SaveMerchant(dataFromFile.merchant);
        }
    }

    /// <summary>
    /// Rebuilds a worker from one space-separated record. The fields used are 0 (name, dots as
    /// spaces), 1 (available training), 2 (wages), 3 (perk code), 7 (stand), 9 and 10 (dates), 11
    /// to 13 (characteristics) and the last field (training flag). A missing or short record throws
    /// IndexOutOfRangeException, which nothing here catches.
    /// </summary>
    private static Worker GetWorker(int id)
    {
        Worker result = new Worker();
        string workerPrefix = "Pracownik";
        string workerDataSuffix = "danePracownika";
        string workerRecord = PlayerPrefs.GetString(workerPrefix + " " + id.ToString() + " " + workerDataSuffix);
        string[] fields = workerRecord.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        result.name = fields[0].Replace(".", " ");
        result.availableTraining = Convert.ToInt32(fields[1]);
        result.wages = Convert.ToInt32(fields[2]);
        SetPerk(result, fields);
        result.SetMaxCharacteristics();
        result.workInformation.standName = fields[7].Replace(".", " ").Replace("Stanowisko - ", string.Empty);
        try
        {
            // If the date does not parse, it falls back to 24 hours after the snapshot's game
            // time.
            result.dates.dateOfReceiptOfAvailableTraining = StringToDateTime(fields[9]);
        }
        catch (System.Exception e)
        {
            result.dates.dateOfReceiptOfAvailableTraining = dataFromFile.gameTime.AddHours(24.0);
            Crashlytics.RecordCustomException(e.Message, "Could not parse: " + fields[9], e.StackTrace);
        }
        try
        {
            result.dates.dateOfReceiptOfSalary = StringToDateTime(fields[10]);
        }
        catch (System.Exception e2)
        {
            // If the date does not parse, the salary date falls back to the snapshot's game time
            // itself.
            result.dates.dateOfReceiptOfSalary = dataFromFile.gameTime;
            Crashlytics.RecordCustomException(e2.Message, "Could not parse: " + fields[10], e2.StackTrace);
        }
        // Old characteristic values are five times the new scale. Integer division truncates, so
        // 47 becomes 9.
        int scaleDivisor = 5;
        result.characteristics.accuracy = Convert.ToInt32(fields[11]) / scaleDivisor;
        result.characteristics.speed = Convert.ToInt32(fields[12]) / scaleDivisor;
        result.characteristics.strength = Convert.ToInt32(fields[13]) / scaleDivisor;
        // Each training effect is enabled only while its characteristic is still below its
        // maximum. This relies on SetMaxCharacteristics having run above.
        result.trainingInformation.trainingEffects.willAccuracyIncrease = (result.characteristics.accuracy < result.characteristics.maxAccuracy);
        result.trainingInformation.trainingEffects.willSpeedIncrease = (result.characteristics.speed < result.characteristics.maxSpeed);
        result.trainingInformation.trainingEffects.willStrengthIncrease = (result.characteristics.strength < result.characteristics.maxStrength);
        result.trainingInformation.trainingEffects.willWagesIncrease = (result.Perk != Perks.Loyalty);
        result.trains = (fields.Last<string>() == Yes);
        result.trainingInformation.amountOfTrainingCompleted = PlayerPrefs.GetInt(workerPrefix + " Szkolenie " + id.ToString(), 0);
        // A training in progress in the old data is completed at once: the completed count goes up
        // by one, each enabled characteristic gains one point, and available training drops by one
        // but never below 0. For example, accuracy 9 with a maximum of 10 becomes 10.
        if (result.trains)
        {
            result.trainingInformation.amountOfTrainingCompleted++;
            if (result.trainingInformation.trainingEffects.willAccuracyIncrease)
            {
                result.characteristics.accuracy++;
            }
            if (result.trainingInformation.trainingEffects.willSpeedIncrease)
            {
                result.characteristics.speed++;
            }
            if (result.trainingInformation.trainingEffects.willStrengthIncrease)
            {
                result.characteristics.strength++;
            }
            result.trains = false;
            if (result.availableTraining > 0)
            {
                result.availableTraining--;
            }
        }
        result.id = id;
        return result;
    }

    /// <summary>
    /// Maps old perk codes 1 to 7 onto Perks. Codes 2 and 6 both give Outstanding. Any other code
    /// leaves Perk unchanged, and non-numeric text makes Convert.ToInt32 throw.
    /// </summary>
    private static void SetPerk(Worker worker, string[] workerData)
    {
        int perkCode = Convert.ToInt32(workerData[3]);
        switch (perkCode)
        {
            case 1:
                worker.Perk = Perks.Speed;
                break;
            case 2:
                worker.Perk = Perks.Outstanding;
                break;
            case 3:
                worker.Perk = Perks.Strength;
                break;
            case 4:
                worker.Perk = Perks.Accuracy;
                break;
            case 5:
                worker.Perk = Perks.Loyalty;
                break;
            case 6:
                worker.Perk = Perks.Outstanding;
                break;
            case 7:
                worker.Perk = Perks.Retiree;
                break;
        }
    }

    /// <summary>
    /// Reads one old task from keys that share the prefix "Zadanie {id} ". Missing keys read as 0.
    /// The car name is null when carId is outside CarTable.
    /// </summary>
    private static Task GetTask(string id)
    {
        string key = "Zadanie " + id + " ";
        int carId = PlayerPrefs.GetInt(key + "typ");
        string carName = GetCarName(carId);
        int cars = PlayerPrefs.GetInt(key + "iloscSamochodow");
        // The old duration is in hours and is converted to seconds; for example, 1.5 becomes 5400.
        float timeFloat = PlayerPrefs.GetFloat(key + "czas") * 3600f;
        int prestige = PlayerPrefs.GetInt(key + "iloscPieniedzyNagroda");
        int crystals = PlayerPrefs.GetInt(key + "iloscKrysztalow");
        return new Task(TaskType.ProduceCars, carId, carName, cars, timeFloat, prestige, crystals);
    }

    /// <summary>
    /// A stand counts as built in any state other than Hidden, Available or Building.
    /// </summary>
    private static bool WasStandBuilt(StandState state)
    {
        return state != StandState.Hidden && state != StandState.Available && !(state == StandState.Building);
    }

    /// <summary>
    /// Reverses DateTimeToString. Non-numeric text throws, which is why most callers wrap it in
    /// try/catch.
    /// </summary>
    private static DateTime StringToDateTime(string text)
    {
        return DateTime.FromBinary(Convert.ToInt64(text));
    }

    private static string DateTimeToString(DateTime dateTime)
    {
        return dateTime.ToBinary().ToString();
    }

    /// <summary>
    /// Era is 0 if any stand is unbuilt. Otherwise it starts at 1 and rises while the lowest stand
    /// level is at least 5·era−1 and the storehouse level is at least 10·era−1, up to 5. For
    /// example, a lowest stand level of 9 and storehouse level 19 pass era 1 (4, 9) and era 2 (9,
    /// 19), fail era 3 (14), and return 3. With no stands at all, Any is false and era starts at 1.
    /// </summary>
    public static int GetEra(DataFromFile data)
    {
        int era = data.productionController.stands.Values.Any((StandData stand) => !WasStandBuilt(stand.state)) ? 0 : 1;
        int standLevelsPerEra = 5;
        int storehouseLevelsPerEra = 10;
        int maxEra = 5;
        while (era >= 1 && era < maxEra && GetMinStandUpgradeLevel(data) >= standLevelsPerEra * era - 1 && data.storehouse.level >= storehouseLevelsPerEra * era - 1)
        {
            era++;
        }
        return era;
    }

    /// <summary>
    /// Uses the position in CarTable's enumeration as the id. It inserts a space before each inner
    /// capital, so a key text like "SportsCar" would become "Sports Car". It returns null for a
    /// negative or too-large id.
    /// </summary>
    private static string GetCarName(int carId)
    {
        int index = 0;
        foreach (KeyValuePair<Assets.Scripts.Production_line.OfflineIncome.CarType, Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int>> keyValuePair in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable)
        {
            if (index == carId)
            {
                return Regex.Replace(keyValuePair.Key.ToString(), "(?!^)([A-Z])", " $1");
            }
            index++;
        }
        return null;
    }

    /// <summary>
    /// With fewer than five stands this returns 0, which keeps GetEra at era 1.
    /// </summary>
    private static int GetMinStandUpgradeLevel(DataFromFile data)
    {
        if (data.productionController.stands.Count < 5)
        {
            return 0;
        }
        Dictionary<int, StandData> stands = data.productionController.stands;
        return stands.Min((KeyValuePair<int, StandData> stand) => stand.Value.level);
    }

    /// <summary>
    /// Marks the step as shown when the key "prefix index" holds the Yes marker.
    /// </summary>
    private static void TutorialStepShown(TutorialData tutorialData, int index, string prefix, TutorialStep step)
    {
        if (PlayerPrefs.GetString(prefix + " " + index.ToString()) == Yes)
        {
            tutorialData.shownTutorials.Add(step);
        }
    }

    /// <summary>
    /// Scans mail entries numbered from 1 and stops at the first number with no message key, so any
    /// entry after a gap is never read. Read messages are skipped, and a message with a bad date is
    /// dropped and reported. The list is then reversed, so the highest-numbered entry comes first.
    /// </summary>
    private static void LoadMailbox()
    {
        MailboxData mailboxData = new MailboxData();
        string readSuffix = "przeczytana";
        int i = 1;
        while (PlayerPrefs.HasKey("Poczta " + i.ToString() + " wiadomosc"))
        {
            string keyPrefix = "Poczta " + i.ToString() + " ";
            try
            {
                if (PlayerPrefs.GetString(keyPrefix + readSuffix) != Yes)
                {
                    Mail item = new Mail(PlayerPrefs.GetString(keyPrefix + "wiadomosc"), StringToDateTime(PlayerPrefs.GetString(keyPrefix + "data")));
                    mailboxData.messages.Add(item);
                }
            }
            catch (System.Exception e)
            {
                Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(keyPrefix + "data"), e.StackTrace);
            }
            i++;
        }
        mailboxData.messages.Reverse();
        Singleton<Player>.Instance.SaveMailbox(mailboxData);
    }

    /// <summary>
    /// Rebuilds the six-day login calendar from a space-separated list of collection dates. Parsing
    /// stops at the first bad date and keeps the dates before it. The data is saved only when
    /// between one and five dates were read; with zero or six, nothing is saved.
    /// </summary>
    private static void LoadDailyLogin()
    {
        string key = "datyOdebranNagrody";
        if (PlayerPrefs.HasKey(key))
        {
            DailyLoginData dailyLoginData = new DailyLoginData();
            int rewardsCount = 6;
            dailyLoginData.rewards = new DailyLoginReward[rewardsCount];
            for (int i = 0; i < rewardsCount; i++)
            {
                dailyLoginData.rewards[i] = new DailyLoginReward();
            }
            DailyLogin.SetPrices(dailyLoginData.rewards);
            List<DateTime> collectionDates = new List<DateTime>();
            string datesText = PlayerPrefs.GetString(key);
            string[] dateTexts = datesText.Split(new char[]
            {
                ' ',
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < dateTexts.Length; j++)
            {
                string dateText = dateTexts[j];
                try
                {
                    collectionDates.Add(StringToDateTime(dateText));
                }
                catch (System.Exception e)
                {
                    Crashlytics.RecordCustomException(e.Message, "Could not parse: " + dateText, e.StackTrace);
                    break;
                }
            }
            if (collectionDates.Count != rewardsCount && collectionDates.Count != 0)
            {
                // Reward 0 becomes available two days before the evening of the first collection
                // date, and each later reward one day after the previous one. The first
                // collectionDates.Count rewards are marked Collected, and the rest get their state
                // from CanCollect. For example, two dates mark rewards 0 and 1 as Collected.
                for (int k = 0; k < rewardsCount; k++)
                {
                    if (k == 0)
                    {
                        dailyLoginData.rewards[k].nearestTimeWhenPlayerCanCollectReward = PeriodOfTime.GetEveningDateTime(collectionDates[k]).AddDays(-2.0);
                    }
                    else
                    {
                        dailyLoginData.rewards[k].nearestTimeWhenPlayerCanCollectReward = dailyLoginData.rewards[k - 1].nearestTimeWhenPlayerCanCollectReward.AddDays(1.0);
                    }
                    if (k < collectionDates.Count)
                    {
                        dailyLoginData.rewards[k].state = RewardState.Collected;
                    }
                    else if (dailyLoginData.rewards[k].CanCollect())
                    {
                        dailyLoginData.rewards[k].state = RewardState.CanCollect;
                    }
                    else
                    {
                        dailyLoginData.rewards[k].state = RewardState.CantCollectYet;
                    }
                }
                Singleton<Player>.Instance.SaveDailyLogin(dailyLoginData);
            }
        }
    }

    private static void LoadSettings()
    {
        // The language is applied to the localization manager immediately, not stored in
        // SettingsData.
        if (PlayerPrefs.HasKey("wybranyJezyk"))
        {
            LocalizationManager.CurrentLanguage = PlayerPrefs.GetString("wybranyJezyk");
        }
        SettingsData settingsData = new SettingsData();
        // Sound and music are switched off only when their old flag equals the Yes marker;
        // otherwise SettingsData keeps its defaults.
        if (PlayerPrefs.HasKey("wylaczonyDzwiek") && PlayerPrefs.GetString("wylaczonyDzwiek") == "tak")
        {
            settingsData.isSoundOn = false;
        }
        if (PlayerPrefs.HasKey("wylaczonaMuzyka") && PlayerPrefs.GetString("wylaczonaMuzyka") == "tak")
        {
            settingsData.isMusicOn = false;
        }
        Singleton<Player>.Instance.SaveSettings(settingsData);
    }

    /// <summary>
    /// First it creates one CarInformation per CarTable entry, with ids taken from position. The
    /// second loop then matches the sixteen old car names to those ids by list position. This
    /// requires CarTable to enumerate in the same order and to have at least sixteen entries, or
    /// cars[carId] throws.
    /// </summary>
    private static void LoadProduction()
    {
        ProductionData productionData = new ProductionData();
        string developedValue = "Odkryty";
        string researchEndSuffix = "-KoniecBadania";
        string carValueLevelSuffix = "-Wartość samochodu poziom";
        string projectDevelopmentLevelSuffix = "-Dopracowanie projektu poziom";
        string constructionTimeLevelSuffix = "-Czas budowy samochodu poziom";
        string manufacturedCarKey = "Produkowany";
        List<string> carNames = new List<string>
        {
            "Compact",
            "Sedan",
            "Hatchback",
            "Minivan",
            "Coupe",
            "Kombi",
            "Kabriolet",
            "Suv",
            "Limuzyna",
            "Terenowy",
            "Van",
            "Auto dostawcze",
            "Ciężarówka",
            "Pick-up",
            "Duże coupe",
            "Wywrotka"
        };
        int carId = 0;
        foreach (KeyValuePair<Assets.Scripts.Production_line.OfflineIncome.CarType, Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int>> keyValuePair in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable)
        {
            CarInformation item = new CarInformation(keyValuePair.Key, CarStatus.Developed, keyValuePair.Value, carId, false);
            productionData.cars.Add(item);
            carId++;
        }
        carId = 0;
        foreach (string carName in carNames)
        {
            string researchEndKey = carName + researchEndSuffix;
            if (PlayerPrefs.GetString(carName) == developedValue)
            {
                productionData.developedCars.Add(carId);
            }
            else if (PlayerPrefs.HasKey(researchEndKey))
            {
                try
                {
                    // Research time left is measured against the snapshot's game time, divided by
                    // four, and counted from now. For example, research ending 8 hours after the
                    // saved game time ends 2 hours from now.
                    double hoursLeft = (StringToDateTime(PlayerPrefs.GetString(researchEndKey)) - dataFromFile.gameTime).TotalHours / 4.0;
                    productionData.endOfDevelopment.Add(carId, DateTime.UtcNow.AddHours(hoursLeft));
                }
                catch (System.Exception e)
                {
                    Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(researchEndKey), e.StackTrace);
                }
            }
            // Old levels are one higher than new ones. Missing values and 0 both become 0, and 3
            // becomes 2.
            productionData.cars[carId].carValueLevel = Math.Max(0, PlayerPrefs.GetInt(carName + carValueLevelSuffix, 0) - 1);
            productionData.cars[carId].projectDevelopmentLevel = Math.Max(0, PlayerPrefs.GetInt(carName + projectDevelopmentLevelSuffix, 0) - 1);
            productionData.cars[carId].carConstructionTimeLevel = Math.Max(0, PlayerPrefs.GetInt(carName + constructionTimeLevelSuffix, 0) - 1);
            carId++;
        }
        // The lookup returns -1 when the stored name is not in the list. A missing key defaults to
        // the first name, giving 0.
        productionData.currentlyManufacturedCarId = carNames.IndexOf(PlayerPrefs.GetString(manufacturedCarKey, carNames[0]));
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    /// <summary>
    /// Employed workers come from keys "Zatrudniony role slot", with slots 0 to 2 for each role.
    /// Each key holds a worker id, which GetWorker rebuilds, and each employed worker is also added
    /// to the flash-shown list. Unemployed workers come from a space-separated id list, and a
    /// non-numeric id makes Convert.ToInt32 throw.
    /// </summary>
    private static void LoadHumanResources()
    {
        HumanResourcesData humanResourcesData = new HumanResourcesData();
        string employedPrefix = "Zatrudniony";
        for (int i = 0; i <= 2; i++)
        {
            foreach (string role in new List<string>
            {
                "Stanowisko - rama",
                "Stanowisko - zawieszenie",
                "Stanowisko - silnik",
                "Stanowisko - tapicerka",
                "Stanowisko - karoseria",
                "Konserwator"
            })
            {
                string slotKey = string.Concat(new string[]
                {
                    employedPrefix,
                    " ",
                    role,
                    " ",
                    i.ToString()
                });
                if (PlayerPrefs.HasKey(slotKey))
                {
                    humanResourcesData.employedWorkers.Add(GetWorker(PlayerPrefs.GetInt(slotKey)));
                    humanResourcesData.workersForWhomFlashAnimationWasShown.Add(humanResourcesData.employedWorkers.Last<Worker>().id);
                }
            }
        }
        string workersKey = "Pracownicy";
        string workerIdsText = PlayerPrefs.GetString(workersKey);
        string[] workerIds = workerIdsText.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        for (int j = 0; j < workerIds.Length; j++)
        {
            string id = workerIds[j];
            humanResourcesData.notEmployedWorkers.Add(GetWorker(Convert.ToInt32(id)));
        }
        // New offers appear at 23:00 UTC today, or tomorrow if that time has passed. For example,
        // at 23:30 UTC they are set for the next day at 23:00.
        humanResourcesData.timeWhenNewWorkerOffersWillAppear = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 23, 0, 0);
        if (DateTime.UtcNow > humanResourcesData.timeWhenNewWorkerOffersWillAppear)
        {
            humanResourcesData.timeWhenNewWorkerOffersWillAppear = humanResourcesData.timeWhenNewWorkerOffersWillAppear.AddDays(1.0);
        }
        Singleton<Player>.Instance.SaveHumanResources(humanResourcesData);
    }

    /// <summary>
    /// Everything runs inside one try block, so any exception skips saving tasks altogether.
    /// Nothing is saved when the task list key is missing.
    /// </summary>
    private static void LoadTasks()
    {
        TasksData tasksData = new TasksData();
        string tasksKey = "Zadania";
        string acceptedTaskKey = "przyjeteZadanie";
        string nextTasksTimeKey = "czasWyswietleniaNastepnychZadan";
        string lastNewTasksKey = "ostatnieNoweZadania";
        string carsBuiltKey = "iloscWyprodukowanychSamochodow";
        string taskEndDateKey = "dataKoncaZadania";
        try
        {
            if (PlayerPrefs.HasKey(tasksKey))
            {
                tasksData.tasksToSelectFrom = new List<Task>();
                string taskIdsText = PlayerPrefs.GetString(tasksKey);
                string[] taskIds = taskIdsText.Split(new char[]
                {
                    ' ',
                    ' '
                }, StringSplitOptions.RemoveEmptyEntries);
                bool hasAcceptedTask = PlayerPrefs.HasKey(acceptedTaskKey);
                // GetInt returns 0 when the key is missing, and the state check below treats 0 as
                // no accepted task.
                int selectedTaskId = PlayerPrefs.GetInt(acceptedTaskKey);
                for (int i = 0; i < taskIds.Length; i++)
                {
                    string taskId = taskIds[i];
                    tasksData.tasksToSelectFrom.Add(GetTask(taskId));
                    if (hasAcceptedTask && selectedTaskId.ToString() == taskId)
                    {
                        tasksData.selectedTask = tasksData.tasksToSelectFrom.Last<Task>();
                        // The start time is the stored end date minus the task's duration in
                        // seconds. For example, a task ending at 12:00 with time 7200 starts at
                        // 10:00.
                        tasksData.selectedTask.startedAt = StringToDateTime(PlayerPrefs.GetString(taskEndDateKey)).AddSeconds((double)(-(double)tasksData.selectedTask.time));
                    }
                }
                // If no listed task matches the accepted id, the accepted flag is dropped so the
                // state cannot become Selected.
                if (tasksData.selectedTask == null)
                {
                    hasAcceptedTask = false;
                }
                if (PlayerPrefs.HasKey(nextTasksTimeKey))
                {
                    try
                    {
                        tasksData.timeWhenNewTasksWillBeAvailable = StringToDateTime(PlayerPrefs.GetString(nextTasksTimeKey));
                    }
                    catch
                    {
                        // A bad date deletes its key, so the HasKey check below fails and the
                        // state cannot become WaitingForNewTask.
                        PlayerPrefs.DeleteKey(nextTasksTimeKey);
                    }
                }
                if (selectedTaskId == 0 && PlayerPrefs.HasKey(nextTasksTimeKey) && DateTime.UtcNow < tasksData.timeWhenNewTasksWillBeAvailable)
                {
                    tasksData.state = TasksState.WaitingForNewTask;
                }
                else if (hasAcceptedTask)
                {
                    tasksData.state = TasksState.Selected;
                }
                else
                {
                    tasksData.state = TasksState.NotSelected;
                }
                if (PlayerPrefs.HasKey(lastNewTasksKey))
                {
                    tasksData.timeWhenTasksWereCreated = StringToDateTime(PlayerPrefs.GetString(lastNewTasksKey));
                }
                tasksData.numberOfCarsBuilt = PlayerPrefs.GetInt(carsBuiltKey);
                Singleton<Player>.Instance.SaveTasks(tasksData);
            }
        }
        catch (System.Exception e)
        {
            Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(taskEndDateKey) + ", " + PlayerPrefs.GetString(nextTasksTimeKey) + " or " + PlayerPrefs.GetString(lastNewTasksKey), e.StackTrace);
        }
    }

    /// <summary>
    /// Steps 0 to 14 come from keys "Samouczek 0" to "Samouczek 14". Steps 15 to 18 come from
    /// tab-description keys with indices 0 to 3. Tab-description index 5 is then mapped separately
    /// to the Bonuses step.
    /// </summary>
    private static void LoadTutorial()
    {
        TutorialData tutorialData = new TutorialData();
        string tabDescriptionPrefix = "OpisZakladki";
        int tutorialStepsCount = 15;
        int tabDescriptionStepsEnd = 19;
        for (int i = 0; i < tutorialStepsCount; i++)
        {
            TutorialStepShown(tutorialData, i, "Samouczek", (TutorialStep)i);
        }
        for (int j = tutorialStepsCount; j < tabDescriptionStepsEnd; j++)
        {
            TutorialStepShown(tutorialData, j - tutorialStepsCount, tabDescriptionPrefix, (TutorialStep)j);
        }
        TutorialStepShown(tutorialData, 5, tabDescriptionPrefix, TutorialStep.Bonuses);
        string skipTutorialKey = "pominSamouczek";
        tutorialData.skip = (PlayerPrefs.GetString(skipTutorialKey) == "tak");
        Singleton<Player>.Instance.SaveTutorial(tutorialData);
    }
}
