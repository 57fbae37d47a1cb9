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
    public const string nick = "Nick";

    private const string Yes = "tak";
    
    private static DataFromFile dataFromFile = new DataFromFile();

    public static bool IsOldDataAvailable()
    {
        // Old data counts as present only when Nick is stored and non-empty.
        return PlayerPrefs.HasKey(nick) && !string.IsNullOrEmpty(PlayerPrefs.GetString(nick));
    }

    public static void LoadOldData(UnityEngine.Events.UnityAction callback)
    {
        SaveGame.SaveString("nick", PlayerPrefs.GetString("Nick"), false);
        // Copies the nick to a second key, so the old one stays in place.
        PlayerPrefs.SetString("Nick was saved", PlayerPrefs.GetString("Nick"));
        if (PlayerPrefs.HasKey("kraj"))
        {
            SaveGame.SaveString("countryCode", PlayerPrefs.GetString("kraj"), false);
        }
        if (PlayerPrefs.HasKey("Spolka"))
        {
            SaveGame.SaveString("company", PlayerPrefs.GetString("Spolka"), false);
        }
        ulong extraCoins = 0;
        if (PlayerPrefs.HasKey("subassembliesEarnings"))
        {
            // A value that fails to parse leaves extraCoins at 0. It is added to money and to both
            // earned totals below.
            ulong.TryParse(PlayerPrefs.GetString("subassembliesEarnings"), out extraCoins);
        }
        ulong num = 0;
        if (PlayerPrefs.HasKey("Monety"))
        {
            ulong.TryParse(PlayerPrefs.GetString("Monety"), out num);
            SaveGame.SaveUlong("money", num + extraCoins, false);
        }
        ulong num2 = 0;
        if (PlayerPrefs.HasKey("TotalCoins"))
        {
            ulong.TryParse(PlayerPrefs.GetString("TotalCoins"), out num2);
            SaveGame.SaveUlong("earnedMoney", num2 + extraCoins, false);
        }
        ulong num3 = 0;
        if (PlayerPrefs.HasKey("totalCoinsCurrentPrestige"))
        {
            ulong.TryParse(PlayerPrefs.GetString("totalCoinsCurrentPrestige"), out num3);
            SaveGame.SaveUlong("earnedMoneyCurrentPrestige", num3 + extraCoins, false);
        }
        if (PlayerPrefs.HasKey("WalutaString"))
        {
            // Convert.ToInt64 throws on a non-numeric string, and nothing here catches it.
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
            // The space-separated percentages are summed: "1.5 2" gives 3.5. float.Parse uses the
            // current culture and throws on bad input.
            string[] array = PlayerPrefs.GetString("wzrostWartosciPojazdow").Split(new char[]
            {
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            float num4 = 0f;
            for (int i = 0; i < array.Length; i++)
            {
                num4 += float.Parse(array[i]);
            }
            SaveGame.SaveFloat("percentOfIncreasePriceOfCars", num4, false);
        }
        if (PlayerPrefs.HasKey("parking"))
        {
            Singleton<Player>.Instance.SaveParking(Newtonsoft.Json.JsonConvert.DeserializeObject<ParkingData>(PlayerPrefs.GetString("parking")));
        }
        LoadBonuses();
        LoadMailbox();
        LoadDailyLogin();
        LoadTasks();
        LoadTutorial();
        LoadAchievements();
        LoadSettings();
        // Must run before LoadProduction and LoadHumanResources, which read dataFromFile.gameTime.
        // If the key is absent, they fall back to the default DataFromFile held in the static
        // field.
        LoadDataFromFile();
        LoadProduction();
        LoadHumanResources();
        // The callback runs before the forced commit. An exception thrown by any earlier uncaught
        // parse skips both.
        callback();
        Singleton<SaveGame>.Instance.ForceInstantCommit();
    }

    private static void LoadAchievements()
    {
        AchievementsData achievementsData = Achievements.GetAchievementsData();
        foreach (Achievement achievement in achievementsData.achievements)
        {
            string text = achievement.target;
            // The target text is rewritten to match the form the old keys were stored under.
            if (text.EndsWith("pracowników"))
            {
                text = text.Replace("x", "15");
            }
            else if (text.EndsWith("produkcyjną"))
            {
                text = text.Replace("linię", "linie");
            }
            // The old level is 1-based, and a missing key reads as 1, giving level 0.
            achievement.level = PlayerPrefs.GetInt(text, 1) - 1;
            // The amount is kept as a string. A non-numeric value throws and ends the import.
            achievement.amount = Convert.ToInt64(PlayerPrefs.GetString(text + "ilosc", "0"));
        }
        Singleton<Player>.Instance.SaveAchievements(achievementsData);
    }

    private static bool RewardWasCollectedToday(DateTime collectedAt)
    {
        DateTime eveningDateTime = PeriodOfTime.GetEveningDateTime();
        // True when collectedAt falls in the day ending at this evening's boundary, excluding the
        // previous evening and including this one.
        return eveningDateTime.AddDays(-1.0) < collectedAt && collectedAt <= eveningDateTime;
    }

    private static void LoadBonuses()
    {
        BonusesData bonusesData = new BonusesData();
        bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;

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
        List<string> list = new List<string>
        {
            "Bonus do zarobków na 4h",
            "Bonus do zarobków na 8h",
            "Bonus do zarobków na 12h"
        };
        int num = 4;
        for (int i = 0; i < list.Count; i++)
        {
            // The keys read are dataZakonczeniaProfit4, dataZakonczeniaProfit8 and
            // dataZakonczeniaProfit12, following 4 * (i + 1).
            string text = "dataZakonczeniaProfit" + (num * (i + 1)).ToString();

            try
            {
                if (PlayerPrefs.HasKey(text))
                {
                    // Only the 4 h and 8 h keys become entries of their own. The 12 h key is
                    // folded into the 8 h entry, so the 12 h name is never stored as a key.
                    if (i < list.Count - 1)
                    {
                        bonusesData.bonusesWithEndDate.Add(list[i], StringToDateTime(PlayerPrefs.GetString(text)));
                    }
                    else if (bonusesData.bonusesWithEndDate.ContainsKey(list[i - 1]))
                    {
                        // The remaining hours of the 12 h bonus extend the 8 h end date. If the 8
                        // h one ends in 2 h and the 12 h one in 5 h, the 8 h entry ends in 7 h.
                        double hours = (StringToDateTime(PlayerPrefs.GetString(text)) - DateTime.UtcNow).TotalHours;
                        bonusesData.bonusesWithEndDate[list[i - 1]] = bonusesData.bonusesWithEndDate[list[i - 1]].AddHours(hours);
                    }
                    else
                    {
                        // With no 8 h entry, the 12 h end date is stored under the 8 h name.
                        bonusesData.bonusesWithEndDate.Add(list[i - 1], StringToDateTime(PlayerPrefs.GetString(text)));
                    }
                }
            }
            catch (System.Exception e)
            {
                Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(text), e.StackTrace);
            }
        }
        // The running total restarts at now, so the value set at the top of the method is not
        // kept.
        bonusesData.timeWhenBonusToEarningsWillFinish = DateTime.UtcNow;
        foreach (KeyValuePair<string, DateTime> bonus in bonusesData.bonusesWithEndDate)
        {
            // Each end date adds its remaining hours to a running total that starts at now.
            // Bonuses ending in 3 h and 5 h give now + 8 h, and an already expired one subtracts
            // its overdue hours.
            bonusesData.timeWhenBonusToEarningsWillFinish = bonusesData.timeWhenBonusToEarningsWillFinish.AddHours((bonus.Value - DateTime.UtcNow).TotalHours);
        }
        try
        {
            if (PlayerPrefs.HasKey("dataZakonczeniaBonusDoZarobkow"))
            {
                bonusesData.bonusesWithEndDate.Add("Bonus do zarobków", StringToDateTime(PlayerPrefs.GetString("dataZakonczeniaBonusDoZarobkow")));
                // When this key exists, the last value in the dictionary replaces the sum built
                // above.
                bonusesData.timeWhenBonusToEarningsWillFinish = bonusesData.bonusesWithEndDate.Values.ToList<DateTime>().Last<DateTime>();
            }
        }
        catch (System.Exception e2)
        {
            Crashlytics.RecordCustomException(e2.Message, "Could not parse: " + PlayerPrefs.GetString("dataZakonczeniaBonusDoZarobkow"), e2.StackTrace);
        }
        Singleton<Player>.Instance.SaveBonuses(bonusesData);
    }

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

    private static Worker GetWorker(int id)
    {
        Worker result = new Worker();
        string d = "Pracownik";
        string d2 = "danePracownika";
        string text = PlayerPrefs.GetString(d + " " + id.ToString() + " " + d2);
        string[] array = text.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        // Fields are space separated. Index 0 is the name with dots for spaces, 1 the trainings
        // available, 2 the wages, 3 the perk code, 7 the stand, 9 and 10 the binary dates, 11 to
        // 13 the characteristics, and the last field is the training flag. A shorter record throws
        // here, and nothing in this method catches it.
        result.name = array[0].Replace(".", " ");
        result.availableTraining = Convert.ToInt32(array[1]);
        result.wages = Convert.ToInt32(array[2]);
        SetPerk(result, array);
        // Runs after SetPerk and before the flags below, which compare each characteristic against
        // these maximums.
        result.SetMaxCharacteristics();
        result.workInformation.standName = array[7].Replace(".", " ").Replace("Stanowisko - ", string.Empty);
        try
        {
            result.dates.dateOfReceiptOfAvailableTraining = StringToDateTime(array[9]);
        }
        catch (System.Exception e)
        {
            // An unreadable training date falls back to 24 hours after the old game time.
            result.dates.dateOfReceiptOfAvailableTraining = dataFromFile.gameTime.AddHours(24.0);
            Crashlytics.RecordCustomException(e.Message, "Could not parse: " + array[9], e.StackTrace);
        }
        try
        {
            result.dates.dateOfReceiptOfSalary = StringToDateTime(array[10]);
        }
        catch (System.Exception e2)
        {
            result.dates.dateOfReceiptOfSalary = dataFromFile.gameTime;
            Crashlytics.RecordCustomException(e2.Message, "Could not parse: " + array[10], e2.StackTrace);
        }
        int num = 5;
        // Stored values are five times the new scale, and integer division truncates them. 23
        // becomes 4.
        result.characteristics.accuracy = Convert.ToInt32(array[11]) / num;
        result.characteristics.speed = Convert.ToInt32(array[12]) / num;
        result.characteristics.strength = Convert.ToInt32(array[13]) / num;
        result.trainingInformation.trainingEffects.willAccuracyIncrease = (result.characteristics.accuracy < result.characteristics.maxAccuracy);
        result.trainingInformation.trainingEffects.willSpeedIncrease = (result.characteristics.speed < result.characteristics.maxSpeed);
        result.trainingInformation.trainingEffects.willStrengthIncrease = (result.characteristics.strength < result.characteristics.maxStrength);
        // Loyalty is the only perk whose wages do not rise with training.
        result.trainingInformation.trainingEffects.willWagesIncrease = (result.Perk != Perks.Loyalty);
        result.trains = (array.Last<string>() == Yes);
        result.trainingInformation.amountOfTrainingCompleted = PlayerPrefs.GetInt(d + " Szkolenie " + id.ToString(), 0);
        // A worker still training when imported completes that training at once. The completed
        // count rises by one, and each characteristic below its maximum rises by one.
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
            // One available training is consumed, but the count never goes below zero.
            if (result.availableTraining > 0)
            {
                result.availableTraining--;
            }
        }
        result.id = id;
        return result;
    }

    private static void SetPerk(Worker worker, string[] workerData)
    {
        // Codes 2 and 6 both map to Outstanding. Any code outside 1 to 7 leaves the perk at the
        // Worker default.
        int num = Convert.ToInt32(workerData[3]);
        switch (num)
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

    private static Task GetTask(string id)
    {
        string key = "Zadanie " + id + " ";
        // Returns 0 when the key is missing, which maps to the first car in CarTable.
        int carId = PlayerPrefs.GetInt(key + "typ");
        string carName = GetCarName(carId);
        int cars = PlayerPrefs.GetInt(key + "iloscSamochodow");
        // The old duration is stored in hours and is converted to seconds.
        float timeFloat = PlayerPrefs.GetFloat(key + "czas") * 3600f;
        int prestige = PlayerPrefs.GetInt(key + "iloscPieniedzyNagroda");
        int crystals = PlayerPrefs.GetInt(key + "iloscKrysztalow");
        return new Task(TaskType.ProduceCars, carId, carName, cars, timeFloat, prestige, crystals);
    }

    private static bool WasStandBuilt(StandState state)
    {
        // Hidden, Available and Building count as not built. Every other state counts as built.
        return state != StandState.Hidden && state != StandState.Available && !(state == StandState.Building);
    }

    private static DateTime StringToDateTime(string text)
    {
        // Dates were stored as DateTime.ToBinary values in decimal text. Non-numeric text throws.
        return DateTime.FromBinary(Convert.ToInt64(text));
    }

    private static string DateTimeToString(DateTime dateTime)
    {
        return dateTime.ToBinary().ToString();
    }

    public static int GetEra(DataFromFile data)
    {
        // Era 0 means at least one stand is not built yet. Only when all stands are built does the
        // climb start at 1.
        int num = data.productionController.stands.Values.Any((StandData stand) => !WasStandBuilt(stand.state)) ? 0 : 1;
        int num2 = 5;
        int num3 = 10;
        int num4 = 5;
        // Moving from era n to n + 1 needs a lowest stand level of at least 5n - 1 and a
        // storehouse level of at least 10n - 1. Era 1 needs 4 and 9 to reach 2. The result never
        // goes above 5.
        while (num >= 1 && num < num4 && GetMinStandUpgradeLevel(data) >= num2 * num - 1 && data.storehouse.level >= num3 * num - 1)
        {
            num++;
        }
        return num;
    }

    private static string GetCarName(int carId)
    {
        int num = 0;
        foreach (KeyValuePair<Assets.Scripts.Production_line.OfflineIncome.CarType, Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int>> keyValuePair in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable)
        {
            // The car id is the position in CarTable's enumeration. An id beyond the table returns
            // null.
            if (num == carId)
            {
                // Inserts a space before every capital letter except the first, so "AbCd" becomes
                // "Ab Cd".
                return Regex.Replace(keyValuePair.Key.ToString(), "(?!^)([A-Z])", " $1");
            }
            num++;
        }
        return null;
    }

    private static int GetMinStandUpgradeLevel(DataFromFile data)
    {
        // With fewer than five stands the minimum counts as 0, which blocks any climb past era 1.
        if (data.productionController.stands.Count < 5)
        {
            return 0;
        }
        Dictionary<int, StandData> stands = data.productionController.stands;
        return stands.Min((KeyValuePair<int, StandData> stand) => stand.Value.level);
    }

    private static void TutorialStepShown(TutorialData tutorialData, int index, string prefix, TutorialStep step)
    {
        if (PlayerPrefs.GetString(prefix + " " + index.ToString()) == Yes)
        {
            tutorialData.shownTutorials.Add(step);
        }
    }

    private static void LoadMailbox()
    {
        MailboxData mailboxData = new MailboxData();
        string path = "przeczytana";
        int i = 1;
        // Messages are numbered from 1, and reading stops at the first missing index.
        while (PlayerPrefs.HasKey("Poczta " + i.ToString() + " wiadomosc"))
        {
            string str = "Poczta " + i.ToString() + " ";
            try
            {
                // Read messages are dropped, and one bad date loses only that message.
                if (PlayerPrefs.GetString(str + path) != Yes)
                {
                    Mail item = new Mail(PlayerPrefs.GetString(str + "wiadomosc"), StringToDateTime(PlayerPrefs.GetString(str + "data")));
                    mailboxData.messages.Add(item);
                }
            }
            catch (System.Exception e)
            {
                Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(str + "data"), e.StackTrace);
            }
            i++;
        }
        // Reverses the order of the kept messages.
        mailboxData.messages.Reverse();
        Singleton<Player>.Instance.SaveMailbox(mailboxData);
    }

    private static void LoadDailyLogin()
    {
        string text = "datyOdebranNagrody";
        if (PlayerPrefs.HasKey(text))
        {
            DailyLoginData dailyLoginData = new DailyLoginData();
            int num = 6;
            dailyLoginData.rewards = new DailyLoginReward[num];
            for (int i = 0; i < num; i++)
            {
                dailyLoginData.rewards[i] = new DailyLoginReward();
            }
            DailyLogin.SetPrices(dailyLoginData.rewards);
            List<DateTime> list = new List<DateTime>();
            string text2 = PlayerPrefs.GetString(text);
            string[] array = text2.Split(new char[]
            {
                ' ',
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            string[] array2 = array;
            for (int j = 0; j < array2.Length; j++)
            {
                string dateText = array2[j];
                try
                {
                    list.Add(StringToDateTime(dateText));
                }
                catch (System.Exception e)
                {
                    Crashlytics.RecordCustomException(e.Message, "Could not parse: " + dateText, e.StackTrace);
                    // Parsing stops at the first bad date, so only the dates before it are kept.
                    break;
                }
            }
            // Data is saved only with 1 to 5 parsed dates. None, or all six, leaves the daily
            // login unsaved.
            if (list.Count != num && list.Count != 0)
            {
                for (int k = 0; k < num; k++)
                {
                    if (k == 0)
                    {
                        // The first reward opens two days before the evening boundary of its
                        // collection date, and each later reward opens one day after the one
                        // before it.
                        dailyLoginData.rewards[k].nearestTimeWhenPlayerCanCollectReward = PeriodOfTime.GetEveningDateTime(list[k]).AddDays(-2.0);
                    }
                    else
                    {
                        dailyLoginData.rewards[k].nearestTimeWhenPlayerCanCollectReward = dailyLoginData.rewards[k - 1].nearestTimeWhenPlayerCanCollectReward.AddDays(1.0);
                    }
                    // The first list.Count rewards are marked collected. The rest get a state from
                    // CanCollect.
                    if (k < list.Count)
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
        if (PlayerPrefs.HasKey("wybranyJezyk"))
        {
            // Changes the live language straight away instead of storing it in SettingsData.
            LocalizationManager.CurrentLanguage = PlayerPrefs.GetString("wybranyJezyk");
        }
        SettingsData settingsData = new SettingsData();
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

    private static void LoadProduction()
    {
        ProductionData productionData = new ProductionData();
        string path = "Odkryty";
        string text = "-KoniecBadania";
        string d = "-Wartość samochodu poziom";
        string d2 = "-Dopracowanie projektu poziom";
        string d3 = "-Czas budowy samochodu poziom";
        string text2 = "Produkowany";
        List<string> list = new List<string>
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
        // Cars are numbered by their order in CarTable. The name list below must follow the same
        // order, because its index is used into cars.
        int num = 0;
        foreach (KeyValuePair<Assets.Scripts.Production_line.OfflineIncome.CarType, Dictionary<Assets.Scripts.Production_line.OfflineIncome.CarParams, int>> keyValuePair in Assets.Scripts.Production_line.OfflineIncome.Car.CarTable)
        {
            CarInformation item = new CarInformation(keyValuePair.Key, CarStatus.Developed, keyValuePair.Value, num, false);
            productionData.cars.Add(item);
            num++;
        }
        num = 0;
        foreach (string text3 in list)
        {
            string text4 = text3 + text;
            if (PlayerPrefs.GetString(text3) == path)
            {
                productionData.developedCars.Add(num);
            }
            else if (PlayerPrefs.HasKey(text4))
            {
                try
                {
                    // Research time left is measured in old game time and divided by 4 before it
                    // is counted from now. Eight hours left becomes 2 hours from UtcNow. This
                    // relies on LoadDataFromFile having run first.
                    double num2 = (StringToDateTime(PlayerPrefs.GetString(text4)) - dataFromFile.gameTime).TotalHours / 4.0;
                    productionData.endOfDevelopment.Add(num, DateTime.UtcNow.AddHours(num2));
                }
                catch (System.Exception e)
                {
                    Crashlytics.RecordCustomException(e.Message, "Could not parse: " + PlayerPrefs.GetString(text4), e.StackTrace);
                }
            }
            // Old levels are 1-based. Missing or zero values clamp to 0.
            productionData.cars[num].carValueLevel = Math.Max(0, PlayerPrefs.GetInt(text3 + d, 0) - 1);
            productionData.cars[num].projectDevelopmentLevel = Math.Max(0, PlayerPrefs.GetInt(text3 + d2, 0) - 1);
            productionData.cars[num].carConstructionTimeLevel = Math.Max(0, PlayerPrefs.GetInt(text3 + d3, 0) - 1);
            num++;
        }
        // Uses the stored name, or the first car when the key is absent. A name not in the list
        // gives -1.
        productionData.currentlyManufacturedCarId = list.IndexOf(PlayerPrefs.GetString(text2, list[0]));
        Singleton<Player>.Instance.SaveProduction(productionData);
    }

    private static void LoadHumanResources()
    {
        HumanResourcesData humanResourcesData = new HumanResourcesData();
        string path = "Zatrudniony";
        // Up to three slots, numbered 0 to 2, are read for each stand and for the maintenance
        // role.
        for (int i = 0; i <= 2; i++)
        {
            foreach (string text in new List<string>
            {
                "Stanowisko - rama",
                "Stanowisko - zawieszenie",
                "Stanowisko - silnik",
                "Stanowisko - tapicerka",
                "Stanowisko - karoseria",
                "Konserwator"
            })
            {
                string text2 = string.Concat(new string[]
                {
                    path,
                    " ",
                    text,
                    " ",
                    i.ToString()
                });
                if (PlayerPrefs.HasKey(text2))
                {
                    humanResourcesData.employedWorkers.Add(GetWorker(PlayerPrefs.GetInt(text2)));
                    // Imported employees are marked as already shown, so their flash animation
                    // does not play.
                    humanResourcesData.workersForWhomFlashAnimationWasShown.Add(humanResourcesData.employedWorkers.Last<Worker>().id);
                }
            }
        }
        string text3 = "Pracownicy";
        string text4 = PlayerPrefs.GetString(text3);
        string[] array = text4.Split(new char[]
        {
            ' '
        }, StringSplitOptions.RemoveEmptyEntries);
        string[] array2 = array;
        for (int j = 0; j < array2.Length; j++)
        {
            string id = array2[j];
            // A non-numeric id in the list throws, and nothing catches it.
            humanResourcesData.notEmployedWorkers.Add(GetWorker(Convert.ToInt32(id)));
        }
        // New offers appear at 23:00 UTC today, or tomorrow when that time has already passed.
        humanResourcesData.timeWhenNewWorkerOffersWillAppear = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 23, 0, 0);
        if (DateTime.UtcNow > humanResourcesData.timeWhenNewWorkerOffersWillAppear)
        {
            humanResourcesData.timeWhenNewWorkerOffersWillAppear = humanResourcesData.timeWhenNewWorkerOffersWillAppear.AddDays(1.0);
        }
        Singleton<Player>.Instance.SaveHumanResources(humanResourcesData);
    }

    private static void LoadTasks()
    {
        TasksData tasksData = new TasksData();
        string path = "Zadania";
        string d = "przyjeteZadanie";
        string d2 = "czasWyswietleniaNastepnychZadan";
        string d3 = "ostatnieNoweZadania";
        string d4 = "iloscWyprodukowanychSamochodow";
        string e = "dataKoncaZadania";
        try
        {
            if (PlayerPrefs.HasKey(path))
            {
                tasksData.tasksToSelectFrom = new List<Task>();
                string text = PlayerPrefs.GetString(path);
                string[] array = text.Split(new char[]
                {
                    ' ',
                    ' '
                }, StringSplitOptions.RemoveEmptyEntries);
                bool flag = PlayerPrefs.HasKey(d);
                // Returns 0 when the key is missing, which the WaitingForNewTask check below
                // treats as no accepted task.
                int selectedTaskId = PlayerPrefs.GetInt(d);
                string[] array2 = array;
                for (int i = 0; i < array2.Length; i++)
                {
                    string text2 = array2[i];
                    tasksData.tasksToSelectFrom.Add(GetTask(text2));
                    if (flag && selectedTaskId.ToString() == text2)
                    {
                        tasksData.selectedTask = tasksData.tasksToSelectFrom.Last<Task>();
                        // The start time is the old end date minus the task length in seconds.
                        tasksData.selectedTask.startedAt = StringToDateTime(PlayerPrefs.GetString(e)).AddSeconds((double)(-(double)tasksData.selectedTask.time));
                    }
                }
                if (tasksData.selectedTask == null)
                {
                    // An accepted id that matched no listed task is handled as not selected.
                    flag = false;
                }
                if (PlayerPrefs.HasKey(d2))
                {
                    try
                    {
                        tasksData.timeWhenNewTasksWillBeAvailable = StringToDateTime(PlayerPrefs.GetString(d2));
                    }
                    catch
                    {
                        // An unreadable date deletes its key, so the HasKey check below fails and
                        // the waiting state is not chosen.
                        PlayerPrefs.DeleteKey(d2);
                    }
                }
                if (selectedTaskId == 0 && PlayerPrefs.HasKey(d2) && DateTime.UtcNow < tasksData.timeWhenNewTasksWillBeAvailable)
                {
                    tasksData.state = TasksState.WaitingForNewTask;
                }
                else if (flag)
                {
                    tasksData.state = TasksState.Selected;
                }
                else
                {
                    tasksData.state = TasksState.NotSelected;
                }
                if (PlayerPrefs.HasKey(d3))
                {
                    tasksData.timeWhenTasksWereCreated = StringToDateTime(PlayerPrefs.GetString(d3));
                }
                tasksData.numberOfCarsBuilt = PlayerPrefs.GetInt(d4);
                Singleton<Player>.Instance.SaveTasks(tasksData);
            }
        }
        catch (System.Exception e2)
        {
            Crashlytics.RecordCustomException(e2.Message, "Could not parse: " + PlayerPrefs.GetString(e) + ", " + PlayerPrefs.GetString(d2) + " or " + PlayerPrefs.GetString(d3), e2.StackTrace);
        }
    }

    private static void LoadTutorial()
    {
        TutorialData tutorialData = new TutorialData();
        string path = "OpisZakladki";
        int num = 15;
        int num2 = 19;
        for (int i = 0; i < num; i++)
        {
            // Steps 0 to 14 read Samouczek 0 to 14.
            TutorialStepShown(tutorialData, i, "Samouczek", (TutorialStep)i);
        }
        for (int j = num; j < num2; j++)
        {
            // Steps 15 to 18 read OpisZakladki 0 to 3.
            TutorialStepShown(tutorialData, j - num, path, (TutorialStep)j);
        }
        // Bonuses is read from OpisZakladki 5.
        TutorialStepShown(tutorialData, 5, path, TutorialStep.Bonuses);
        string path2 = "pominSamouczek";
        tutorialData.skip = (PlayerPrefs.GetString(path2) == "tak");
        Singleton<Player>.Instance.SaveTutorial(tutorialData);
    }
}
