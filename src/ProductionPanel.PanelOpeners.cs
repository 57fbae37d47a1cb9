/*
 * Two nested helper classes of ProductionPanel wrap panel navigation, upgrade-row setup and car
 * development steps in methods that take no arguments or one GameObject, so they can be stored as
 * callbacks. CarPanelHandlers switches panels by first closing or hiding a PanelManager panel and
 * then asking ProductionPanel to show another. Its Setup methods first store its car as
 * Production.selectedCar, then fill six upgrade rows through ProductionPanel.UpgradeOfCarValue,
 * and then wire a close button to one of the navigation methods. CarDevelopmentActions holds a car
 * with a development time and cost and forwards them to Production to start or end development or
 * change the car's status. It can also show an ad whose callback ends development.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using I2.Loc;
using AnalyticsEvents;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    private sealed partial class CarPanelHandlers
    {
        /// <summary>
        /// Used as the close-button action by SetupPremiumUpgrades. It closes the SceneLoading
        /// panel, not the upgrades panel, and then shows the production panel with false, where
        /// ReopenProductionPoolPanel passes true.
        /// </summary>
        internal void OpenProductionPoolFromLoading()
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.SceneLoading);
            panel.ShowProductionPanel(false);
        }

        /// <summary>
        /// Reads Production.selectedCar when it runs rather than this handler's car. If the
        /// selection changes after a Setup method stored it, the details panel opens for the newer
        /// selection. TryToClosePanel is used here, where OpenCarDetailsPanel uses ClosePanel on
        /// the same panel.
        /// </summary>
        internal void ShowUpgradesOfCarAgain(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// Closes AllCars with TryToClosePanel and reopens the production panel with true.
        /// CloseProductionPoolAndReopen does the same close but passes false.
        /// </summary>
        internal void ReopenProductionPoolPanel()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllCars);
            panel.ShowProductionPanel(true);
        }

        /// <summary>
        /// Close-button action wired by SetupVideoUpgrades, SetupMoneyUpgrades and SetupCarDetails.
        /// It removes the upgrades panel first and then shows the all-cars panel with false.
        /// </summary>
        internal void ReopenAllCarsPanel()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowAllCarsPanel(false);
        }

        /// <summary>
        /// HidePanel is used on the upgrades panel here, where the other openers close it. The car
        /// shown is Production.selectedCar as read at click time, with false as the second
        /// argument.
        /// </summary>
        internal void OpenSellCarPanel(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.HidePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// The raw-materials panel is closed before ShowCarsPanel runs, so the cars panel opens
        /// only after that close call has returned.
        /// </summary>
        internal void OpenWarehousePanel()
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.RawMaterials);
            panel.ShowCarsPanel(false);
        }

        /// <summary>
        /// Fills the six upgrade rows (value, development, build time, crystal-paid build time,
        /// sale price, sale time) for its car. It then adds a close listener to the panel's button.
        /// </summary>
        internal void SetupVideoUpgrades(GameObject panelObject)
        {
            // car is written to selectedCar before anything reads it. The price lookups and the
            // delegates below all act on Production.selectedCar, so moving this line down would
            // price and upgrade the previously selected car.
            Singleton<Production>.Instance.selectedCar = car;
            // Prices below are taken from this local, while the level each row displays is read
            // from car directly.
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;

            // string.Concat joins three parts with no separator: the translated term, a fixed
            // literal, then the car's humanized type. Concat treats a null part as empty, so a
            // null translation leaves only the literal and the car type.
            panelObject.transform.Find(" was not incremental").GetComponent<TextMeshProUGUI>().text = string.Concat(LocalizationManager.GetTextTranslation("RC5/CFB8"), "Populating User", Singleton<Production>.Instance.GetHumanizedCarType(car));

            //Value upgrade
            long priceValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            // Transform.Find returns null when no child has this exact name. .gameObject then
            // throws, so a renamed child stops the method at this row and leaves every later row
            // and the close button unset.
            GameObject valueGo = panelObject.transform.Find("Ulepszenie stanowisk permanentne").gameObject;
            // The delegate binds to the Production instance fetched at this moment. The add-level
            // method is not called here; it is only handed to UpgradeOfCarValue.
            ProductionPanel.AddLevelDelegate valueDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            // Argument order is: row object, current level, two strings passed through unchanged,
            // price, add-level delegate, a flag and an integer. The flag and integer differ from
            // row to row and from setup to setup, so they travel with the row when it is edited.
            panel.UpgradeOfCarValue(valueGo, car.carValueLevel, "is_cheater", "Gonzalez", priceValueUpgrade, valueDelegate, true, 7);

            //Season upgrade
            long priceSeasonUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            GameObject seasonGo = panelObject.transform.Find("x").gameObject;
            ProductionPanel.AddLevelDelegate seasonDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            panel.UpgradeOfCarValue(seasonGo, car.projectDevelopmentLevel, "SHA-224WITHRSA", "id", priceSeasonUpgrade, seasonDelegate, false, 7);

            //Time upgrade
            long priceTimeUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject timeGo = panelObject.transform.Find("-1%").gameObject;
            ProductionPanel.AddLevelDelegate timeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(timeGo, car.carConstructionTimeLevel, "You have to use STREAMING to download files bigger than 2GB!", "HTTPConnection", priceTimeUpgrade, timeDelegate, true, 8);

            //Permanent time upgrade
            long priceTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            // This price, and the sell-price and sell-time prices below, take only a level and not
            // the car. Two different cars at the same level therefore get the same price on these
            // three rows, unlike the first three.
            GameObject timeCrystalsGo = panelObject.transform.Find("q").gameObject;
            ProductionPanel.AddLevelDelegate timeCrystalsDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // The last argument comes from GetUpgradeOfCarPercentForLevel(true) and depends on the
            // flag, not on this car's level. If it returns a floating value, Convert.ToInt32
            // rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4, where a cast would give 2
            // and 3.
            panel.UpgradeOfCarValue(timeCrystalsGo, car.carConstructionTimePaidWithCrystalsLevel, "signOut", "Nick was saved", priceTimeCrystalsUpgrade, timeCrystalsDelegate, false,
                System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));

            //Sell percent
            long priceSellPercentUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject sellPercentGo = panelObject.transform.Find("SignalR Connection").gameObject;
            ProductionPanel.AddLevelDelegate sellPercentDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            panel.UpgradeOfCarValue(sellPercentGo, car.sellPriceLevel, "Not initialized for wrapping", "/", priceSellPercentUpgrade, sellPercentDelegate, true, 0);

            //Sell time
            long priceSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject sellTimeGo = panelObject.transform.Find("RAWRSASSA-PSS").gameObject;
            // Each row's delegate must be the add-level method for the same level the row
            // displays. A mismatch would show one level and raise another.
            ProductionPanel.AddLevelDelegate sellTimeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(sellTimeGo, car.sellTimeLevel, "SHA-384withDSA", "5363ad4cc05c30e0a5261c028812645a122e22ea20816678df02967c1b23bd72", priceSellTimeUpgrade, sellTimeDelegate, true, 7);

            // AddListener appends. Running this setup again on the same panel object adds
            // ReopenAllCarsPanel a second time, and one click then runs it twice. The button also
            // keeps this handler object referenced through the delegate.
            panelObject.transform.Find("?").GetComponent<Button>().onClick.AddListener(new UnityAction(ReopenAllCarsPanel));
        }

        /// <summary>
        /// Same as ShowUpgradesOfCarAgain except that ClosePanel replaces TryToClosePanel.
        /// </summary>
        internal void OpenCarDetailsPanel(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// Hides AllCars instead of closing it, then shows the summary panel with true.
        /// OpenAgreementPanel shows the same summary after closing the upgrades panel instead.
        /// </summary>
        internal void OpenProposedCarsPanel()
        {
            Singleton<PanelManager>.Instance.HidePanel(Panel.AllCars);
            panel.ShowSummaryPanel(true);
        }

        /// <summary>
        /// Same six-row layout as SetupVideoUpgrades, with different child names, pass-through
        /// strings, flags and integers. Its crystal row requests the percent with false, and its
        /// close button opens the summary through OpenAgreementPanel rather than the all-cars list.
        /// </summary>
        internal void SetupUpgrades(GameObject panelObject)
        {
            // Must run before the price lookups below, which read the selection rather than car.
            Singleton<Production>.Instance.selectedCar = car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;

            // The header text is the translated term followed by the display name of its car.
            panelObject.transform.Find("k&3").GetComponent<TextMeshProUGUI>().text = string.Concat(LocalizationManager.GetTextTranslation("Gley Ads Plugin is not properly configured. Go to Window->Gley->Ads to set up the plugin. See the documentation"), "DQ value", Singleton<Production>.Instance.GetHumanizedCarType(car));

            //Value upgrade
            long priceValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject valueGo = panelObject.transform.Find("Bit position must not be negative").gameObject;
            ProductionPanel.AddLevelDelegate valueDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            panel.UpgradeOfCarValue(valueGo, car.carValueLevel, "DB7C2ABF62E35E668076BEAD208B", "przeczytana", priceValueUpgrade, valueDelegate, true, 1);

            //Season upgrade
            long priceSeasonUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            // After C# escaping, Find receives a name made of two backslash characters.
            GameObject seasonGo = panelObject.transform.Find("\\\\").gameObject;
            ProductionPanel.AddLevelDelegate seasonDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            panel.UpgradeOfCarValue(seasonGo, car.projectDevelopmentLevel, "Signing Requires Private Key.", "obj", priceSeasonUpgrade, seasonDelegate, false, 8);

            //Time upgrade
            long priceTimeUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject timeGo = panelObject.transform.Find("he").gameObject;
            ProductionPanel.AddLevelDelegate timeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(timeGo, car.carConstructionTimeLevel, "Spanish/Venezuela", "RC5/CFB8", priceTimeUpgrade, timeDelegate, true, 2);

            //Permanent time upgrade
            long priceTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            // The name is a single space. Find compares names exactly and does not trim, so a
            // child named without that space is not found.
            GameObject timeCrystalsGo = panelObject.transform.Find(" ").gameObject;
            ProductionPanel.AddLevelDelegate timeCrystalsDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // The percent is requested with false here, as in SetupMoneyUpgrades. The video,
            // premium and car-details setups pass true.
            panel.UpgradeOfCarValue(timeCrystalsGo, car.carConstructionTimePaidWithCrystalsLevel, "com/google/android/gms/common/ConnectionResult", "Start - EventSource already created!", priceTimeCrystalsUpgrade, timeCrystalsDelegate, true,
                System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));

            //Sell percent
            long priceSellPercentUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject sellPercentGo = panelObject.transform.Find("Rewarded mediation type: ").gameObject;
            ProductionPanel.AddLevelDelegate sellPercentDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            panel.UpgradeOfCarValue(sellPercentGo, car.sellPriceLevel, ".25", "[LeaderboardScoreData: mId={0},  mStatus={1}, mApproxCount={2}, mTitle={3}]", priceSellPercentUpgrade, sellPercentDelegate, true, 7);

            //Sell time
            long priceSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject sellTimeGo = panelObject.transform.Find("RIPEMD128WITHRSA").gameObject;
            ProductionPanel.AddLevelDelegate sellTimeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(sellTimeGo, car.sellTimeLevel, "away", "mac check in OCB failed", priceSellTimeUpgrade, sellTimeDelegate, true, 8);

            // This close button leads to OpenAgreementPanel, which closes the upgrades panel and
            // shows the summary with true.
            panelObject.transform.Find("d").GetComponent<Button>().onClick.AddListener(new UnityAction(OpenAgreementPanel));
        }

        /// <summary>
        /// Closes the upgrades panel and shows the single-car panel for the current selection with
        /// true. OpenSellAllCarsPanel differs only in passing false.
        /// </summary>
        internal void OpenRepairPanel(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        internal void OpenSellAllCarsPanel(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarPanel(Singleton<Production>.Instance.selectedCar, false);
        }

        /// <summary>
        /// Close-button action wired by SetupUpgrades.
        /// </summary>
        internal void OpenAgreementPanel()
        {
            Singleton<PanelManager>.Instance.ClosePanel(Panel.UpgradesOfCar);
            panel.ShowSummaryPanel(true);
        }

        /// <summary>
        /// Tries to close the upgrades panel, then opens details with true for
        /// Production.selectedCar as read at click time.
        /// </summary>
        internal void OpenSellProposedCarPanel(GameObject panelObject)
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(Singleton<Production>.Instance.selectedCar, true);
        }

        /// <summary>
        /// Fills the money-priced upgrade rows for its car, then adds ReopenAllCarsPanel to the
        /// close button.
        /// </summary>
        internal void SetupMoneyUpgrades(GameObject panelObject)
        {
            // Sets the selection first so that the prices and add-level delegates refer to its car.
            Singleton<Production>.Instance.selectedCar = car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;

            panelObject.transform.Find("SHA-224withECDSA").GetComponent<TextMeshProUGUI>().text = string.Concat(LocalizationManager.GetTextTranslation(" requires 128 bit or 256 bit key"), "1.2.643.2.2.36.0", Singleton<Production>.Instance.GetHumanizedCarType(car));

            //Value upgrade
            long priceValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject valueGo = panelObject.transform.Find("invite").gameObject;
            ProductionPanel.AddLevelDelegate valueDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            // In this setup every row except the crystal-paid time row passes false as the flag.
            panel.UpgradeOfCarValue(valueGo, car.carValueLevel, "crystalsAmountChanged", "com.unity3d.player.UnityPlayerActivity", priceValueUpgrade, valueDelegate, false, 4);

            //Season upgrade
            long priceSeasonUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            GameObject seasonGo = panelObject.transform.Find("must be a 128-bit key").gameObject;
            ProductionPanel.AddLevelDelegate seasonDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            panel.UpgradeOfCarValue(seasonGo, car.projectDevelopmentLevel, "D35E472036BC4FB7E13C785ED201E065F98FCFA6F6F40DEF4F92B9EC7893EC28FCD412B1F1B32E27", "GZipStream", priceSeasonUpgrade, seasonDelegate, false, 6);

            //Time upgrade
            long priceTimeUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            // This name contains '/', so Transform.Find reads it as a path and walks nested
            // children segment by segment, rather than matching one child with the whole string.
            GameObject timeGo = panelObject.transform.Find("Lcom/google/android/gms/games/snapshot/Snapshots;").gameObject;
            ProductionPanel.AddLevelDelegate timeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(timeGo, car.carConstructionTimeLevel, "\n", "TLS 1.0", priceTimeUpgrade, timeDelegate, false, 1);

            //Permanent time upgrade
            long priceTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            GameObject timeCrystalsGo = panelObject.transform.Find("Update Thread Ended").gameObject;
            ProductionPanel.AddLevelDelegate timeCrystalsDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // Requested with false here; the value is converted the same way as in the other
            // setups.
            panel.UpgradeOfCarValue(timeCrystalsGo, car.carConstructionTimePaidWithCrystalsLevel, "(Lcom/google/android/gms/common/api/GoogleApiClient;)I", "Basque/Spain", priceTimeCrystalsUpgrade, timeCrystalsDelegate, true,
                System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(false)));

            //Sell percent
            long priceSellPercentUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject sellPercentGo = panelObject.transform.Find("code").gameObject;
            ProductionPanel.AddLevelDelegate sellPercentDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            panel.UpgradeOfCarValue(sellPercentGo, car.sellPriceLevel, "Exception in OnApplicationPause:", "es", priceSellPercentUpgrade, sellPercentDelegate, false, 8);

            //Sell time
            long priceSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject sellTimeGo = panelObject.transform.Find("RIPEMD-128").gameObject;
            ProductionPanel.AddLevelDelegate sellTimeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(sellTimeGo, car.sellTimeLevel, "Konserwator", "zone_id", priceSellTimeUpgrade, sellTimeDelegate, false, 5);

            // A second call on the same panel object stacks another ReopenAllCarsPanel listener,
            // so the all-cars panel would be shown twice per click.
            panelObject.transform.Find("Sec-WebSocket-Version").GetComponent<Button>().onClick.AddListener(new UnityAction(ReopenAllCarsPanel));
        }

        /// <summary>
        /// Closes the all-cars list with TryToClosePanel and shows the production panel with false.
        /// </summary>
        internal void CloseProductionPoolAndReopen()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllCars);
            panel.ShowProductionPanel(false);
        }

        /// <summary>
        /// Premium variant of the six-row setup. The crystal row requests the percent with true,
        /// and the close button goes to OpenProductionPoolFromLoading instead of the all-cars list.
        /// </summary>
        internal void SetupPremiumUpgrades(GameObject panelObject)
        {
            // Assigned before use so that all the price and delegate lookups below act on its car.
            Singleton<Production>.Instance.selectedCar = car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;

            panelObject.transform.Find("GraphicString(").GetComponent<TextMeshProUGUI>().text = string.Concat(LocalizationManager.GetTextTranslation("RSA parameters should be for a public key"), "/2/", Singleton<Production>.Instance.GetHumanizedCarType(car));

            //Value upgrade
            long priceValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject valueGo = panelObject.transform.Find("Odbierz swoją codzienną nagrodę!").gameObject;
            ProductionPanel.AddLevelDelegate valueDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            // In this setup the value row and the sell-percent row both pass 0 as the final
            // integer.
            panel.UpgradeOfCarValue(valueGo, car.carValueLevel, "tasks", "{0}: {1}", priceValueUpgrade, valueDelegate, false, 0);

            //Season upgrade
            long priceSeasonUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            GameObject seasonGo = panelObject.transform.Find("Twofish not initialised").gameObject;
            ProductionPanel.AddLevelDelegate seasonDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            panel.UpgradeOfCarValue(seasonGo, car.projectDevelopmentLevel, "-b8adf1378a6eb73409fa6c9c637d", "de", priceSeasonUpgrade, seasonDelegate, false, 8);

            //Time upgrade
            long priceTimeUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject timeGo = panelObject.transform.Find("2.5.4.15").gameObject;
            ProductionPanel.AddLevelDelegate timeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(timeGo, car.carConstructionTimeLevel, "DESMAC/CFB8", "VMPC-MAC Init parameters must include an IV", priceTimeUpgrade, timeDelegate, true, 2);

            //Permanent time upgrade
            long priceTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            GameObject timeCrystalsGo = panelObject.transform.Find("E87579C11079F43DD824993C2CEE5ED3").gameObject;
            ProductionPanel.AddLevelDelegate timeCrystalsDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            panel.UpgradeOfCarValue(timeCrystalsGo, car.carConstructionTimePaidWithCrystalsLevel, "getResolution", "KeepAliveTimeout", priceTimeCrystalsUpgrade, timeCrystalsDelegate, true,
                System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));

            //Sell percent
            long priceSellPercentUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject sellPercentGo = panelObject.transform.Find(", defaulting to Types.VideoCaptureMode.UNKNOWN.").gameObject;
            ProductionPanel.AddLevelDelegate sellPercentDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            panel.UpgradeOfCarValue(sellPercentGo, car.sellPriceLevel, "Dziękujemy, że jesteś z nami: /1/ kryształów!", "1.2.840.113549.1.9.16.1.9", priceSellPercentUpgrade, sellPercentDelegate, true, 0);

            //Sell time
            long priceSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject sellTimeGo = panelObject.transform.Find("Szybsza sprzedaż samochodów - permanentnie").gameObject;
            ProductionPanel.AddLevelDelegate sellTimeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(sellTimeGo, car.sellTimeLevel, "isConnectionFailedListenerRegistered", "Roy", priceSellTimeUpgrade, sellTimeDelegate, false, 2);

            // This close action closes SceneLoading rather than the upgrades panel before showing
            // the production panel. Repeated setup stacks it like the other listeners.
            panelObject.transform.Find("Latin").GetComponent<Button>().onClick.AddListener(new UnityAction(OpenProductionPoolFromLoading));
        }

        /// <summary>
        /// Car-details variant of the upgrade setup, with premium pricing on the value row and
        /// ReopenAllCarsPanel on the close button.
        /// </summary>
        internal void SetupCarDetails(GameObject panelObject)
        {
            // The navigation methods of this class later read this stored car back through
            // Production.selectedCar.
            Singleton<Production>.Instance.selectedCar = car;
            CarInformation selectedCar = Singleton<Production>.Instance.selectedCar;

            panelObject.transform.Find("PollingTransport").GetComponent<TextMeshProUGUI>().text = string.Concat(LocalizationManager.GetTextTranslation("AES"), "error processing extended key usage extension", Singleton<Production>.Instance.GetHumanizedCarType(car));

            //Value upgrade
            long priceValueUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carValueLevel);
            GameObject valueGo = panelObject.transform.Find("[").gameObject;
            ProductionPanel.AddLevelDelegate valueDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarValueLevel);
            panel.UpgradeOfCarValue(valueGo, car.carValueLevel, "EXTRA_PLAYER_IDS", "\", ", priceValueUpgrade, valueDelegate, false, 0);

            //Season upgrade
            long priceSeasonUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.projectDevelopmentLevel);
            // After C# escaping, the child name is a single newline character.
            GameObject seasonGo = panelObject.transform.Find("\n").gameObject;
            ProductionPanel.AddLevelDelegate seasonDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddProjectDevelopmentLevel);
            // In this setup the flag is true only on this season row.
            panel.UpgradeOfCarValue(seasonGo, car.projectDevelopmentLevel, "127021248288932417465907042777176443525787653508916535812817507265705031260985098497423188333483401180925999995120988934130659205614996724254121049274349357074920312769561451689224110579311248812610229678534638401693520013288995000362260684222750813532307004517341633685004541062586971416883686778842537820383", "(/\\[,{", priceSeasonUpgrade, seasonDelegate, true, 4);

            //Time upgrade
            long priceTimeUpgrade = Singleton<Production>.Instance.GetPriceOfMoneyUpgrade(selectedCar, selectedCar.carConstructionTimeLevel);
            GameObject timeGo = panelObject.transform.Find("-").gameObject;
            ProductionPanel.AddLevelDelegate timeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimeLevel);
            panel.UpgradeOfCarValue(timeGo, car.carConstructionTimeLevel, "04C0A0647EAAB6A48753B033C56CB0F0900A2F5C4853375FD614B690866ABD5BB88B5F4828C1490002E6773FA2FA299B8F", "'{0}' - Connecting to {1}:{2}", priceTimeUpgrade, timeDelegate, false, 2);

            //Permanent time upgrade
            long priceTimeCrystalsUpgrade = Singleton<Production>.Instance.GetPriceOfCarConstructionTimeCrystalsUpgrade(selectedCar.carConstructionTimePaidWithCrystalsLevel);
            GameObject timeCrystalsGo = panelObject.transform.Find("Connect - Request Finished with Error! ").gameObject;
            ProductionPanel.AddLevelDelegate timeCrystalsDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddCarConstructionTimePaidWithCrystalsLevel);
            // The flag here is false while the percent is still requested with true; the two
            // booleans are set independently per row.
            panel.UpgradeOfCarValue(timeCrystalsGo, car.carConstructionTimePaidWithCrystalsLevel, "7D5A0975FC2C3057EEF67530417AFFE7FB8055C126DC5C6CE94A4B44F330B5D9", "5667676A654B20754F356EA92017D946567C46675556F19556A04616B567D223A5E05656FB549016A96656A557", priceTimeCrystalsUpgrade, timeCrystalsDelegate, false,
                System.Convert.ToInt32(Singleton<Production>.Instance.GetUpgradeOfCarPercentForLevel(true)));

            //Sell percent
            long priceSellPercentUpgrade = Singleton<Production>.Instance.GetPriceOfSellPriceUpgrade(selectedCar.sellPriceLevel);
            GameObject sellPercentGo = panelObject.transform.Find("0").gameObject;
            ProductionPanel.AddLevelDelegate sellPercentDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellPriceLevel);
            panel.UpgradeOfCarValue(sellPercentGo, car.sellPriceLevel, "3", " value = ", priceSellPercentUpgrade, sellPercentDelegate, false, 0);

            //Sell time
            long priceSellTimeUpgrade = Singleton<Production>.Instance.GetPriceOfSellTimeUpgrade(selectedCar.sellTimeLevel);
            GameObject sellTimeGo = panelObject.transform.Find("Org.BouncyCastle.Pkcs1.Strict").gameObject;
            ProductionPanel.AddLevelDelegate sellTimeDelegate = new ProductionPanel.AddLevelDelegate(Singleton<Production>.Instance.AddSellTimeLevel);
            panel.UpgradeOfCarValue(sellTimeGo, car.sellTimeLevel, "1555555555555555555555555555553C6F2885259C31E3FCDF154624522D", "Italian/Switzerland", priceSellTimeUpgrade, sellTimeDelegate, false, 2);

            // Appends ReopenAllCarsPanel. Handlers already on the button remain.
            panelObject.transform.Find("logException").GetComponent<Button>().onClick.AddListener(new UnityAction(ReopenAllCarsPanel));
        }
    }

    private sealed partial class CarDevelopmentActions
    {
        /// <summary>
        /// Every Production call in this class passes this car or its id, and the detail openers
        /// show it. It must be set before any method runs, since each one dereferences it.
        /// </summary>
        internal CarInformation car;
        /// <summary>
        /// Passed unchanged, together with developmentCost, to every StartDevelopment call. Both
        /// are read when a method runs, so values changed after a callback was created still take
        /// effect.
        /// </summary>
        internal float developmentTime;
        internal long developmentCost;
        /// <summary>
        /// ProductionPanel whose ShowCarDetailsPanel the navigation methods of this class call.
        /// </summary>
        internal ProductionPanel panel;

        /// <summary>
        /// Uses the car field, not Production.selectedCar, so the details shown do not follow later
        /// selection changes.
        /// </summary>
        internal void CloseCarDetailsAndShowAgain()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(car, false);
        }

        /// <summary>
        /// Callback given to ShowAd by ShowRewardedVideoForDevelopment. Whether and when it runs is
        /// decided inside Ads.ShowAd, so development ends only if Ads invokes it.
        /// </summary>
        internal void EndDevelopmentAfterAd()
        {
            Singleton<Production>.Instance.EndDevelopment(car.id);
            EventsManagerMethods.OnAdWasWatched("Buttons/Upgrades");
        }

        /// <summary>
        /// The true flag is passed to ShowAd. EndDevelopmentAfterAd is the callback.
        /// </summary>
        internal void ShowRewardedVideoForDevelopment()
        {
            Singleton<Ads>.Instance.ShowAd(new UnityAction(EndDevelopmentAfterAd), true);
        }

        /// <summary>
        /// Same as CloseCarDetailsAndShowAgain but passes true to ShowCarDetailsPanel.
        /// </summary>
        internal void CloseSellByCrystalsAndShowSellPanel()
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(car, true);
        }

        /// <summary>
        /// Ends development for car.id and records the watched ad. The order matches the ad path.
        /// </summary>
        internal void EndDevelopmentNow()
        {
            Singleton<Production>.Instance.EndDevelopment(car.id);
            EventsManagerMethods.OnAdWasWatched("Catalan");
        }

        /// <summary>
        /// Hands the whole car object to Production, not just its id.
        /// </summary>
        internal void SetCurrentlyManufacturedCar()
        {
            Singleton<Production>.Instance.SetCurrentlyManufacturedCar(car);
        }

        /// <summary>
        /// Same two steps as EndDevelopmentAfterAd and EndDevelopmentNow. The three differ only in
        /// the label passed to OnAdWasWatched.
        /// </summary>
        internal void SkipDevelopment()
        {
            Singleton<Production>.Instance.EndDevelopment(car.id);
            EventsManagerMethods.OnAdWasWatched("ADCT_CUSTOM_EVENT_2");
        }

        /// <summary>
        /// RestartDevelopmentFromPool, FromUpgrades, FromList, FromCarDetails, FromRepair and
        /// StartDevelopment all make this identical call. For example, with developmentTime 30 and
        /// developmentCost 500, each passes car.id, 30f and 500L.
        /// </summary>
        internal void RestartDevelopmentFromPool()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        internal void RestartDevelopmentFromUpgrades()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        /// <summary>
        /// Only the id goes to GetCarInformation. The panel-shown event is raised after that lookup
        /// returns.
        /// </summary>
        internal void RepairCar()
        {
            Singleton<Production>.Instance.GetCarInformation(car.id);
            EventsManagerMethods.OnPanelWasShown("/");
        }

        /// <summary>
        /// SellCar and RemoveCarFromProduction make the same SetCarStatus call with the car object.
        /// </summary>
        internal void SellCar()
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }

        /// <summary>
        /// ShowAd is passed false. EndDevelopmentNow runs as the callback.
        /// </summary>
        internal void ShowAdBeforeAction()
        {
            Singleton<Ads>.Instance.ShowAd(new UnityAction(EndDevelopmentNow), false);
        }

        /// <summary>
        /// Hides rather than closes the upgrades panel, unlike CloseSellByCrystalsAndShowSellPanel,
        /// then shows details for the car field with true.
        /// </summary>
        internal void HideAdOfferAndShowSellPanel()
        {
            Singleton<PanelManager>.Instance.HidePanel(Panel.UpgradesOfCar);
            panel.ShowCarDetailsPanel(car, true);
        }

        internal void RemoveCarFromProduction()
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }

        /// <summary>
        /// Same call as the other restart methods; time and cost come from the fields at call time.
        /// </summary>
        internal void RestartDevelopmentFromList()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        internal void StartDevelopment()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        internal void RestartDevelopmentFromCarDetails()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        internal void RestartDevelopmentFromRepair()
        {
            Singleton<Production>.Instance.StartDevelopment(car.id, developmentTime, developmentCost);
        }

        /// <summary>
        /// The ad is shown with false. EndDevelopmentNow runs as the callback.
        /// </summary>
        internal void ShowInterstitialBeforeAction()
        {
            Singleton<Ads>.Instance.ShowAd(new UnityAction(EndDevelopmentNow), false);
        }
    }
}
