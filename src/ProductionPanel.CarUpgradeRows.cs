/*
 * Fills a car upgrade screen for one car and wires its navigation buttons. The code lives in a
 * nested handler that holds a car and a panel object it calls into. Each fill method stores its
 * car as Production's shared selected car and writes a title from a translated key plus the car's
 * humanized type. It then sets up six upgrade rows: for each one it computes a price, finds the
 * row child, wraps a Production level-up method in an AddLevelDelegate and passes all of it to a
 * row-setup method on the panel. Last, it hooks a button to one of the callbacks. The callbacks
 * ask PanelManager to close a panel and then show another view, several of them for the shared
 * selected car, so they see the car of whichever fill ran last.
 */
using DG.Tweening;
using I2.Loc;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    private sealed partial class CarPanelHandlers
    {
        /// <summary>
        /// Fills the six upgrade rows and the header for the car it holds. It uses the same steps
        /// as FillCarUpgradesPanel, with different row names, price getters, delegates and trailing
        /// arguments.
        /// </summary>
        internal void FillUpgradeRowsVariantOne(GameObject upgradesPanel)
        {
            // The held car is written into Production's shared selection first, so callbacks that
            // read selectedCar instead of car see the car this screen was filled for.
            Singleton<Production>.Instance.selectedCar = this.car;
            // Prices below are computed from this read-back value, while each row's level argument
            // comes from this.car; the two must name the same car for a row's price to match the
            // level it shows.
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            // Transform.Find returns null when no child has this name, and the GetComponent call
            // that follows then throws NullReferenceException. The title is the translation, the
            // literal and the humanized type joined with no separator added.
            upgradesPanel.transform.Find("Connection").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("sessionID") +
                "getInt" +
                Singleton<Production>.Instance.GetHumanizedCarType(this.car);
            // One money-upgrade getter prices the first three rows; it receives the car plus a
            // level, so each row's price depends on which of the car's levels is passed.
            long num = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            // Find only looks at direct children unless the name contains slashes, and a missing
            // child makes .gameObject throw, so this name must match the hierarchy exactly.
            GameObject row =
                upgradesPanel.transform.
                Find("ffffffffffffffffffffffff7a62d031c83f4294f640ec13").gameObject;
            // Building the delegate from an instance method group binds it to the Production
            // instance that Singleton returns at this moment.
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.AddCarValueLevel
                    );
            // Arguments run: row object, current level, a label string, a second string, price,
            // level-up delegate, a bool and an int; this row passes false and 2.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, "Produkowany", "SHA-256withRSAandMGF1", num, value, false, 2);
            long priceOfMoneyUpgrade =
                Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                    selectedCar,
                    selectedCar.projectDevelopmentLevel
                    );
            // Because this name contains slashes, Transform.Find treats it as a path of three
            // nested children rather than as one child name.
            GameObject row2 = upgradesPanel.transform.
                Find("Otrzymałeś /1/ kryształów").
                gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development uses the same money getter as car value, fed with
            // projectDevelopmentLevel; here the bool is true and the int is 5.
            panel.UpgradeOfCarValue(row2, this.car.projectDevelopmentLevel, "sect163k1", "OpenResponse had a conflict", priceOfMoneyUpgrade, value2, true, 5);
            // Construction time is also priced by the money getter, this time from
            // carConstructionTimeLevel.
            long num2 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 =
                upgradesPanel.transform.
                Find("input buffer too short").
                gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // This row passes true and 6 as its last two arguments.
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, "bad_certificate_status_response", "WSocket_OnClosed ", num2, value3, true, 6);
            // The crystals row has its own price getter, which takes only the level and not the
            // car.
            long priceOfCarConstructionTimeCrystalsUpgrade =
                Singleton<Production>.Instance.
                GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 = upgradesPanel.transform.
                Find("DER").
                gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // If the percentage is fractional, Convert.ToInt32 rounds to the nearest whole number
            // with ties going to the even one, so 12.5 gives 12 and 13.5 gives 14; a value outside
            // the int range throws OverflowException.
            panel.UpgradeOfCarValue(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "HTTPConnection", "Languages container", priceOfCarConstructionTimeCrystalsUpgrade, value4, false, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
            // Sell price and sell time are priced from their level alone; the car is not passed.
            long num3 =
                Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject row5 = upgradesPanel.transform.
                Find("Prestiż").
                gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // The sell price row passes false and 0.
            panel.UpgradeOfCarValue(row5, this.car.sellPriceLevel, "DESede", "Destiny", num3, value5, false, 0);
            long priceOfSellTimeUpgrade =
                Singleton<Production>.Instance.
                GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject row6 = upgradesPanel.transform.
                Find("SHA-1withDSA").
                gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // This row goes through AddUpgradeRow instead of UpgradeOfCarValue, with the same
            // argument order.
            panel.AddUpgradeRow(row6, this.car.sellTimeLevel, "Opcje", "need at least one block of input for CTS", priceOfSellTimeUpgrade, value6, true, 0);
            // The braces in this name are matched literally, because Find does no formatting.
            // AddListener appends and nothing here removes earlier listeners, so filling the same
            // panel twice makes one click run the handler twice.
            upgradesPanel.transform.
                Find("[CancelInvocation Id: {0}]").
                GetComponent<Button>().
                onClick.
                AddListener(
                new UnityEngine.Events.UnityAction(
                this.ReopenCarListInUpgradesPanel
                ));
        }

        /// <summary>
        /// Switches panels through PanelManager (the car upgrades panel), then shows the car list
        /// in the all-workers panel with animation.
        /// </summary>
        internal void OnVariantFiveButtonClicked()
        {
            // The close request comes first and the list is shown second; neither call reads a
            // car, so this handler works even if no fill has stored a selection.
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInAllWorkersPanel(true);
        }

        /// <summary>
        /// Panel callback that reopens a view for the currently selected car rather than for its
        /// own car. It therefore depends on a fill method having stored the selection earlier.
        /// </summary>
        internal void OnSelectedCarCallbackB(
            GameObject upgradesPanel)
        {
            // The selection is passed on without a check, so this opens the crystals view for
            // whichever car the last fill stored.
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowBuyingCrystalsPanelForCar(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Asks PanelManager to close the car upgrades panel, then shows the car panel for the
        /// shared selected car, passing true.
        /// </summary>
        internal void OnSelectedCarCallbackA(GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Fills the upgrades panel for the held car in the same shape as the other fills. Rows
        /// four and five go through AddUpgradeRow, and the button is hooked to OnPanelCallbackB.
        /// </summary>
        internal void FillUpgradeRowsVariantTwo(GameObject upgradesPanel)
        {
            // Written before any price is computed, so the read-back on the next line and every
            // later selection-based callback see this car.
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            // The title again joins translation, literal and humanized type; if the named child or
            // its TextMeshProUGUI is missing, this line throws before any row is filled.
            upgradesPanel.transform.Find("No 'Response' key found in response: ").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("71169be7330b3038edb025f1") +
                "GOST-3410-94" +
                Singleton<Production>.Instance.GetHumanizedCarType(this.car);
            // Car value pricing: the money getter with carValueLevel.
            long num = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            GameObject row =
                upgradesPanel.transform.
                Find("hasExtra").gameObject;
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.AddCarValueLevel
                    );
            // Car value row, passing true and 8.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, "{0} {1} HTTP/1.1", "]", num, value, true, 8);
            long num2 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.projectDevelopmentLevel
                );
            GameObject row2 =
                upgradesPanel.transform.
                Find("Barnes").gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development row, passing false and 5.
            panel.UpgradeOfCarValue(row2, this.car.projectDevelopmentLevel, "Caller attempted to choose a version of the metadata that was not part of the conflict", ".26", num2, value2, false, 5);
            long num3 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 =
                upgradesPanel.transform.
                Find(" and ").gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // Construction time row, passing false and 8.
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, "value", "Polling - Processing the request({0}) Timed Out!", num3, value3, false, 8);
            long priceOfCarConstructionTimeCrystalsUpgrade =
                Singleton<Production>.Instance.
                GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 =
                upgradesPanel.transform.
                Find("SignalR Connection").
                gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // Here the percentage is requested with false, unlike the true used by
            // FillCarUpgradesPanel; the rounding rule of Convert.ToInt32 still applies to a
            // fractional result.
            panel.AddUpgradeRow(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "          Next update: ", "Banner failed to load -> trying another advertiser", priceOfCarConstructionTimeCrystalsUpgrade, value4, false, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));
            long num4 = Singleton<Production>.Instance.
                GetPriceOfSellPriceUpgrade(
                selectedCar.sellPriceLevel
                );
            GameObject row5 =
                upgradesPanel.transform.
                Find("HMAC-TIGER").gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // The sell price row also goes through AddUpgradeRow, passing true and 8.
            panel.AddUpgradeRow(row5, this.car.sellPriceLevel, "RC5MAC/CFB8", "<align=\"left\">", num4, value5, true, 8);
            long num5 =
                Singleton<Production>.Instance.
                GetPriceOfSellTimeUpgrade(
                selectedCar.sellTimeLevel
                );
            GameObject row6 =
                upgradesPanel.transform.
                Find("Zatrudnij").gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // The long second string is passed through as it stands; the row gets true and 4.
            panel.UpgradeOfCarValue(row6, this.car.sellTimeLevel, "Lista pracowników zostanie odświeżona za:", "e8e77781f36a7b3188d711c2190b560f205a52391b3479cdb99fa010745cbeba5f2adc08e1de6bf38398a0487c4a73610d94ec36f17f3f46ad75e17bc1adfec99839589f45f95ccc94cb2a5c500b477eb3323d8cfab0c8458c96f0147a45d27e45a4d11d54d77684f65d48f15fafcc1ba208e71e921b9bd9017c16a5231af7f", num5, value6, true, 4);
            // The slashes make Find read this name as a nested path. The button gains
            // OnPanelCallbackB, and each call to this fill adds it once more.
            upgradesPanel.transform.
                Find("Odbierz premię: /1/ kryształów!").
                GetComponent<Button>().
                onClick.
                AddListener(
                new UnityEngine.Events.UnityAction(
                this.OnPanelCallbackB
                ));
        }

        /// <summary>
        /// Sends the car upgrades panel to PanelManager, then shows the car list in the upgrades
        /// panel with animation. OnPanelCallbackB does the same without animation.
        /// </summary>
        internal void OnPanelCallbackA()
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInUpgradesPanel(true);
        }

        /// <summary>
        /// Handler hooked by FillUpgradeRowsVariantTwo. It closes the car upgrades panel and then
        /// shows the car list in the upgrades panel, passing false; no car is read.
        /// </summary>
        internal void OnPanelCallbackB()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarListInUpgradesPanel(false);
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car upgrades view for the shared selected
        /// car, passing true. The close is requested first; if the shown view is the same panel,
        /// reversing the order would close what was just opened.
        /// </summary>
        internal void OnSelectedCarCallbackC(
            GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarUpgradesPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car details view for the shared selected
        /// car, passing true; the car depends on which fill ran last.
        /// </summary>
        internal void OnReopenUpgradesOfCar(GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Handler hooked by FillUpgradeRowsVariantFour. It closes the car upgrades panel and then
        /// shows the car list in the all-workers panel, passing false, without reading any car.
        /// </summary>
        internal void OnPanelCallbackC()
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInAllWorkersPanel(false);
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car list in the all-workers panel, passing
        /// false; no car or selection is involved.
        /// </summary>
        internal void OnPanelCallbackD()
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInAllWorkersPanel(false);
        }

        /// <summary>
        /// Fills the upgrades panel for the held car. All six rows go through UpgradeOfCarValue,
        /// the percentage for the crystals row is requested with false, and the button is hooked to
        /// OnVariantThreeButtonClicked.
        /// </summary>
        internal void FillUpgradeRowsVariantThree(GameObject upgradesPanel)
        {
            // The shared selection is set first so later callbacks and the price reads below refer
            // to this car.
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            // Title from translation, literal and humanized type; a missing child named by this
            // string throws here.
            upgradesPanel.transform.Find("SHA-384").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("MD2") +
                "Type" +
                Singleton<Production>.Instance.GetHumanizedCarType(
                this.car
                );
            long num = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            GameObject row =
                upgradesPanel.transform.
                Find("max").gameObject;
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarValueLevel
                    );
            // Car value row, passing true and 8.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, "5AC635D8AA3A93E7B3EBBD55769886BC651D06B0CC53B0F63BCE3C3E27D2604B", "Rhaeto-Romanic", num, value, true, 8);
            long num2 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.projectDevelopmentLevel
                );
            GameObject row2 =
                upgradesPanel.transform.
                Find("Jack").gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development row, passing false and 3.
            panel.UpgradeOfCarValue(row2, this.car.projectDevelopmentLevel, "%", "sect163k1", num2, value2, false, 3);
            long num3 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 =
                upgradesPanel.transform.
                Find("z").gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // Construction time row, passing true and 5.
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, "German", "Carter", num3, value3, true, 5);
            // Crystals pricing uses only carConstructionTimePaidWithCrystalsLevel.
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 =
                upgradesPanel.transform.
                Find("needs to be a multiple of 8").gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // The int is the percentage requested with false, converted with Convert.ToInt32, so a
            // fractional value is rounded with ties to even.
            panel.UpgradeOfCarValue(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "server_no_context_takeover", "1.2.840.113549.1.12.1.3", priceOfCarConstructionTimeCrystalsUpgrade, value4, false, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));
            long num4 = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject row5 =
                upgradesPanel.transform.
                Find("SHA-224withRSAandMGF1").gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // Sell price row, passing true and 8.
            panel.UpgradeOfCarValue(row5, this.car.sellPriceLevel, "RSA", "com/google/android/gms/games/Games", num4, value5, true, 8);
            long priceOfSellTimeUpgrade = Singleton<Production>.Instance.
                GetPriceOfSellTimeUpgrade(
                selectedCar.sellTimeLevel
                );
            GameObject row6 =
                upgradesPanel.transform.
                Find("9").gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // Sell time row, passing false and 1.
            panel.UpgradeOfCarValue(row6, this.car.sellTimeLevel, "ECGOST3410", ":", priceOfSellTimeUpgrade, value6, false, 1);
            // Hooks OnVariantThreeButtonClicked; since AddListener appends, a repeated fill leaves
            // several copies on this button.
            upgradesPanel.transform.
                Find("input buffer too short").
                GetComponent<Button>().
                onClick.
                AddListener(
                new UnityEngine.Events.UnityAction(
                this.OnVariantThreeButtonClicked
                ));
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car upgrades view for the shared selected
        /// car with false, the counterpart of OnSelectedCarCallbackC, which passes true.
        /// </summary>
        internal void OnSelectedCarCallbackD(GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarUpgradesPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// The one handler here that closes the recruitment department panel rather than the car
        /// upgrades panel; it then opens the car upgrades for the shared selected car, passing
        /// true.
        /// </summary>
        internal void OnRecruitmentDepartmentCallback(GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.RecruitmentDepartment);
            panel.
                OpenUpgradesOfCar(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Fills the car upgrades panel for the car it holds. It sets the title, then six rows (car
        /// value, project development, construction time, construction time paid with crystals,
        /// sell price, sell time), then the close button. Each row gets its current level, a label
        /// key, a sign, its price, the level-up delegate, a bool and an int.
        /// </summary>
        internal void FillCarUpgradesPanel(GameObject upgradesPanel)
        {
            // The selection must be written before the price getters run, because later callbacks
            // read selectedCar instead of car.
            Singleton<Production>.Instance.selectedCar = this.car;
            // Read straight back so the price getters below take the car from the shared slot.
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            // For example, if the key translates to "X" and the humanized type is "Y", the title
            // reads "X Y", because a single space is inserted between them.
            upgradesPanel.transform.Find("Title").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("Ulepszenia") +
                " " +
                Singleton<Production>.Instance.GetHumanizedCarType(
                this.car
                );
            // The car value price comes from the money getter with this car and its carValueLevel.
            long num = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            GameObject row = upgradesPanel.transform.
                Find("Car value").gameObject;
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarValueLevel
                    );
            // Car value row with sign "+", true and 5.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, "Wartość samochodu poziom", "+", num, value, true, 5);
            long num2 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.projectDevelopmentLevel
                );
            GameObject row2 =
                upgradesPanel.transform.
                Find("Project development").
                gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development is priced by the same money getter and gets "+", true and 5.
            panel.UpgradeOfCarValue(row2, this.car.projectDevelopmentLevel, "Dopracowanie projektu poziom", "+", num2, value2, true, 5);
            long num3 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 = upgradesPanel.transform.
                Find("Car construction time").gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // Construction time gets sign "-", while car value and project development get "+".
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, "Czas budowy samochodu poziom", "-", num3, value3, true, 5);
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 = upgradesPanel.transform.
                Find("Car construction time crystals").gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // This row reuses the construction time label key and sign, but it has its own price
            // getter, passes false, and takes the percentage requested with true as its int,
            // rounded by Convert.ToInt32 if fractional.
            panel.UpgradeOfCarValue(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "Czas budowy samochodu poziom", "-", priceOfCarConstructionTimeCrystalsUpgrade, value4, false, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
            long num4 = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(
                selectedCar.sellPriceLevel
                );
            GameObject row5 = upgradesPanel.transform.
                Find("Sell price").gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // Sell price gets "+", false and 5.
            panel.UpgradeOfCarValue(row5, this.car.sellPriceLevel, "Cena sprzedaży poziom", "+", num4, value5, false, 5);
            long priceOfSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(
                selectedCar.sellTimeLevel
                );
            GameObject row6 = upgradesPanel.transform.
                Find("Sell time").gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // Sell time gets "-", false and 5; so the last three rows pass false and the first
            // three pass true.
            panel.UpgradeOfCarValue(row6, this.car.sellTimeLevel, "Czas sprzedaży poziom", "-", priceOfSellTimeUpgrade, value6, false, 5);
            // The close button gains ReopenAllCarsPanel; each fill of the same panel adds one more
            // listener.
            upgradesPanel.transform.
                Find("Close button").
                GetComponent<Button>().
                onClick.AddListener(
                new UnityEngine.Events.UnityAction(
                this.ReopenAllCarsPanel
                ));
        }

        /// <summary>
        /// Tries to close the car upgrades panel, then shows the all player cars panel without
        /// animation.
        /// </summary>
        internal void OnClosePanelCallback()
        {
            // Closes the car upgrades panel and shows all player cars; no car is read, so it does
            // not depend on the selection.
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowAllPlayerCarsPanel(false);
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car panel for the shared selected car,
        /// passing true; these are the same calls that OnSelectedCarCallbackA makes.
        /// </summary>
        internal void OnSelectedCarCallbackE(GameObject upgradesPanel)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Fills the upgrades panel for the held car. The project development row goes through
        /// AddUpgradeRow, the crystals row passes true, and the button is hooked to
        /// OnPanelCallbackC.
        /// </summary>
        internal void FillUpgradeRowsVariantFour(
            GameObject upgradesPanel)
        {
            // Stores the held car as the shared selection before pricing so that selection-based
            // callbacks match this screen.
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            upgradesPanel.transform.Find("SHA-384").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("AndroidNativeAudio: setLoop(") +
                "SHA-224withRSAandMGF1" +
                Singleton<Production>.Instance.GetHumanizedCarType(
                this.car
                );
            long num = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            GameObject row =
                upgradesPanel.transform.
                Find("Gost28147Mac").gameObject;
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarValueLevel
                    );
            // Car value row, passing true and 1.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, "illegal object in GetInstance: ", "buffer error", num, value, true, 1);
            long num2 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.projectDevelopmentLevel
                );
            GameObject row2 =
                upgradesPanel.transform.
                Find("-").gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development goes through AddUpgradeRow with false and 1; the row named "-"
            // is found as a direct child.
            panel.AddUpgradeRow(row2, this.car.projectDevelopmentLevel, "WSocket_OnOpen", "[Answers] Expected custom attribute value to be a string or numeric. Received: {0}", num2, value2, false, 1);
            long num3 = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 = upgradesPanel.transform.
                Find("Czas budowy samochodu poziom").gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // Construction time row, passing true and 8.
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, ", ", "RESOLUTION_REQUIRED", num3, value3, true, 8);
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 = upgradesPanel.transform.
                Find("6.3").gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // Crystals row with true as its bool and the percentage requested with true, converted
            // to int.
            panel.UpgradeOfCarValue(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "java.lang.Double", "nso", priceOfCarConstructionTimeCrystalsUpgrade, value4, true, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
            long num4 = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject row5 =
                upgradesPanel.transform.
                Find("Wrong number of elements in sequence").gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // Sell price row, passing false and 7.
            panel.UpgradeOfCarValue(row5, this.car.sellPriceLevel, "HTTPUpdateDelegator", "Przyspiesz czas oceny auta o: /1/", num4, value5, false, 7);
            long priceOfSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject row6 =
                upgradesPanel.transform.
                Find("Transport - ").gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // Sell time row, passing false and 7.
            panel.UpgradeOfCarValue(row6, this.car.sellTimeLevel, "lt", "getSpendProbability", priceOfSellTimeUpgrade, value6, false, 7);
            // Hooks OnPanelCallbackC; listeners accumulate across repeated fills.
            upgradesPanel.transform.
                Find("038D16C2866798B600F9F08BB4A8E860F3298CE04A5798").
                GetComponent<Button>().
                onClick.
                AddListener(
                new UnityEngine.Events.UnityAction(
                this.OnPanelCallbackC
                ));
        }

        /// <summary>
        /// Fills the upgrades panel for the held car through UpgradeOfCarValue for all six rows,
        /// and hooks the button to OnVariantFiveButtonClicked.
        /// </summary>
        internal void FillUpgradeRowsVariantFive(
            GameObject upgradesPanel)
        {
            // The selection write comes first so the read-back and later callbacks refer to this
            // car.
            Singleton<Production>.Instance.selectedCar = this.car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;
            // Title from translation, literal and humanized type; a missing child or text
            // component throws here.
            upgradesPanel.transform.Find("Content-Type").GetComponent<TextMeshProUGUI>().text =
                LocalizationManager.GetTextTranslation("com/google/android/gms/common/ConnectionResult") +
                "obj" +
                Singleton<Production>.Instance.GetHumanizedCarType(
                this.car
                );
            long num = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carValueLevel
                );
            GameObject row =
                upgradesPanel.transform.
                Find(".4").gameObject;
            ProductionPanel.AddLevelDelegate value =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.AddCarValueLevel
                    );
            // Car value row, passing false and 1.
            panel.UpgradeOfCarValue(row, this.car.carValueLevel, ".mp3", "3", num, value, false, 1);
            long num2 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.projectDevelopmentLevel
                );
            GameObject row2 =
                upgradesPanel.transform.
                Find("currentActivity").gameObject;
            ProductionPanel.AddLevelDelegate value2 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddProjectDevelopmentLevel
                    );
            // Project development row, passing false and 5.
            panel.UpgradeOfCarValue(row2, this.car.projectDevelopmentLevel, "O", "SecP160R2Field", num2, value2, false, 5);
            long num3 = Singleton<Production>.Instance.
                GetPriceOfMoneyUpgrade(
                selectedCar,
                selectedCar.carConstructionTimeLevel
                );
            GameObject row3 = upgradesPanel.transform.
                Find("y").gameObject;
            ProductionPanel.AddLevelDelegate value3 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimeLevel
                    );
            // Construction time row, passing false and 5; both strings are passed on as they
            // stand.
            panel.UpgradeOfCarValue(row3, this.car.carConstructionTimeLevel, "010000000000000000000000015AAB561B005413CCD4EE99D5", "1.2.643.2.2.36.0", num3, value3, false, 5);
            long priceOfCarConstructionTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(
                selectedCar.carConstructionTimePaidWithCrystalsLevel
                );
            GameObject row4 = upgradesPanel.transform.
                Find("value invalid for SecP256R1FieldElement").gameObject;
            ProductionPanel.AddLevelDelegate value4 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddCarConstructionTimePaidWithCrystalsLevel
                    );
            // Crystals row with true as its bool and the percentage requested with true, rounded
            // to int.
            panel.UpgradeOfCarValue(row4, this.car.carConstructionTimePaidWithCrystalsLevel, "unable to parse encoded data: ", "SHA-224", priceOfCarConstructionTimeCrystalsUpgrade, value4, true, Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));
            long num4 = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject row5 = upgradesPanel.transform.
                Find("Building manager Now").gameObject;
            ProductionPanel.AddLevelDelegate value5 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellPriceLevel
                    );
            // Sell price row, passing true and 3.
            panel.UpgradeOfCarValue(row5, this.car.sellPriceLevel, "DSA", "SignatureAlgorithm.anonymous MUST NOT appear in the signature_algorithms extension", num4, value5, true, 3);
            long priceOfSellTimeUpgrade = Singleton<Production>.Instance.
                GetPriceOfSellTimeUpgrade(
                selectedCar.sellTimeLevel
                );
            GameObject row6 =
                upgradesPanel.transform.
                Find("p").gameObject;
            ProductionPanel.AddLevelDelegate value6 =
                new ProductionPanel.AddLevelDelegate(
                    Singleton<Production>.Instance.
                    AddSellTimeLevel
                    );
            // Sell time row, passing true and 6.
            panel.UpgradeOfCarValue(row6, this.car.sellTimeLevel, ")", "(Lcom/google/android/gms/common/api/GoogleApiClient;Landroid/view/View;)V", priceOfSellTimeUpgrade, value6, true, 6);
            // Hooks OnVariantFiveButtonClicked; a repeated fill of the same panel adds a further
            // listener.
            upgradesPanel.transform.
                Find("SecP256R1Field").
                GetComponent<Button>().
                onClick.
                AddListener(
                new UnityEngine.Events.UnityAction(
                this.OnVariantFiveButtonClicked
                ));
        }

        /// <summary>
        /// Closes the car upgrades panel, then shows the car list in the upgrades panel, passing
        /// true; these are the same calls that OnPanelCallbackA makes, and no car is read.
        /// </summary>
        internal void OnPanelCallbackE()
        {
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInUpgradesPanel(true);
        }

        /// <summary>
        /// Sends the car upgrades panel to PanelManager, then shows the car list in the recruitment
        /// panel without animation.
        /// </summary>
        internal void OnVariantThreeButtonClicked()
        {
            // This is the handler hooked by FillUpgradeRowsVariantThree; it reads no car, so it
            // does not rely on the shared selection.
            Singleton<PanelManager>.Instance.
                TryToClosePanel(Panel.UpgradesOfCar);
            panel.
                ShowCarListInRecruitmentPanel(false);
        }
    }
}
