/*
 * Fills the car-list panels of ProductionPanel. ShowProductionPanelTwin and ShowSummaryPanel first
 * recompute every car's status through Production. They then hand the panel to PanelManager with a
 * setup callback, ListProductionCar or SummaryContainer, that fills one row per car by using the
 * car's id as a child index. SetCarRowInformation and SetSummaryRowInformation keep only the child
 * group that matches the car's status and destroy the other three. Costs and times come from
 * Production's per-id arrays scaled by QuickUpgrades multipliers, and the row buttons call back
 * into Production to start, finish or select a car.
 */
using System;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class ProductionPanel : Singleton<ProductionPanel>
{
    /// <summary>
    /// Statuses are recomputed before ShowPanel so the row callbacks read current carStatus values.
    /// onClosePanelAction is created only when it is null, so whichever of this method and
    /// ShowSummaryPanel runs first decides the close action both of them pass afterwards.
    /// </summary>
    public void ShowProductionPanelTwin(bool open)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideProductionTutorial);
        }
        // Registers this GameObject as Panel.AllCars opening from the left; ListProductionCar
        // fills the rows and RefreshAllCarsPanel is the second callback.
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Authorization", Background.Hidden, Panel.AllCars, open, Direction.Left,
            ListProductionCar, RefreshAllCarsPanel, null, null, onClosePanelAction, false, true, true, open);
        // The tutorial coroutine runs on this component, so Unity stops it if this GameObject is
        // disabled or destroyed before the delay ends.
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Only sets the bool named by pulseAnimatorParameter to false and leaves the Animator enabled,
    /// unlike StopDiscoveryAnimation, which disables the component.
    /// </summary>
    private void DisableAnimatorFlag(Animator _animator)
    {
        _animator.SetBool(pulseAnimatorParameter, false);
    }

    private void ShowFreeBonusWindow()
    {
        Singleton<BonusesPanel>.Instance.FocusWindowOnBonus("VMPC Init parameters must include an IV");
    }

    /// <summary>
    /// Follows the same flow as ShowProductionPanelTwin but opens from the right. SummaryContainer
    /// is given for both callback slots that the production view fills with ListProductionCar and
    /// RefreshAllCarsPanel.
    /// </summary>
    public void ShowSummaryPanel(bool open)
    {
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            Singleton<Production>.Instance.SetCarStatus(car);
        }
        if (onClosePanelAction == null)
        {
            onClosePanelAction = new UnityAction(HideSummaryTutorial);
        }
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Griffin", Background.Hidden, Panel.AllCars, open, Direction.Right,
            SummaryContainer, SummaryContainer, null, null, onClosePanelAction, true, true, true, open);
        base.StartCoroutine(Singleton<Tutorial>.Instance.TryToShowWithDelay(TutorialStep.Production));
    }

    /// <summary>
    /// Static, so it can be wrapped in a UnityAction without capturing this panel;
    /// HideSummaryTutorial and HideBuiltLabTutorial hide the same TutorialStep.Production.
    /// </summary>
    private static void HideProductionTutorial()
    {
        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Production);
    }

    /// <summary>
    /// Opens the Panel.UpgradesOfCar view for one car. The setup delegate refreshes that panel,
    /// wires a button back to ShowCarDetailsPanel for the same car and fills one container child
    /// per car; the second delegate does nothing.
    /// </summary>
    private void OpenUpgradesOfCar(CarInformation _car, bool show = true)
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "E87579C11079F43DD824993C2CEE5ED3", Background.Large, Panel.UpgradesOfCar, true, null,
            delegate (GameObject upgradesPanel)
            {
                // The refresh is started as a coroutine on this component with a 0f delay, from
                // inside the setup callback.
                base.StartCoroutine(Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.UpgradesOfCar, 0f));
                Transform transform = upgradesPanel.transform.Find("EA82E24EA8FDFFD4F29E68124DCE965DA7557904B535AF6AB350404C3567EBF34B86325B9AFDB15DBF89DF7949C8147E0177CB38DBD227AA95236BC16406F5300D37B74484A87DE0984C979E0622E80D2F252F9E99606DC2E014BEC9914225CF925B37E91D24E11BF45F4C4C64FC87A2FC9C5B20C1CDFFB63F672");
                // The listener captures _car, so this button opens details for the car the
                // upgrades panel was opened with, not for any car chosen later.
                transform.GetComponent<Button>().onClick.AddListener(delegate
                {
                    this.ShowCarDetailsPanel(_car);
                });
                GameObject gameObject = transform.Find("806E550AD68DA6EFE3D54B668910AF1ADC40B53296DBFEB09F8CE5E6294752D62591EC1F20D8355CB0E82378B0E918915586B7AE07FBB66DD5449F3DD2B85E4D").gameObject;
                // GetChild(car.id) requires the container to hold at least highest id plus one
                // children in id order; a missing index makes GetChild throw and stops the loop
                // part-way.
                foreach (CarInformation car in Singleton<Production>.Instance.cars)
                {
                    this.InformationInCarContainer(car, gameObject.transform.GetChild(car.id).gameObject);
                }
            },
            delegate
            {
            }, null, null, null, true, true, true, show);
    }

    /// <summary>
    /// Setup callback for the production view: it wires the bonuses button, registers the scroll
    /// view with PanelManager and fills each car's slot through InformationInCarContainer.
    /// </summary>
    private void ListProductionCar(GameObject productionPanel)
    {
        productionPanel.transform.Find("legacy PRF not a valid algorithm").GetComponent<Button>().onClick.AddListener(OpenBonusesPanel);
        GameObject carsContainer = productionPanel.transform.Find(", ").gameObject;
        // SetScrollRect is a coroutine, so the scroll setup may finish after the rows below have
        // been filled in the same call.
        base.StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllCars, productionPanel.transform.Find("RC5-32").GetComponent<ScrollRect>(), true, true));
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            this.InformationInCarContainer(car, carsContainer.transform.GetChild(car.id).gameObject);
        }
    }

    private static void HideSummaryTutorial()
    {
        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Production);
    }

    /// <summary>
    /// Setup callback for the summary view, mirroring ListProductionCar but wiring the technologies
    /// button and filling rows through SetSummaryRowInformation.
    /// </summary>
    private void SummaryContainer(GameObject summaryPanel)
    {
        summaryPanel.transform.Find("SHA3-512").GetComponent<Button>().onClick.AddListener(OpenTechnologiesPanel);
        GameObject carsContainer = summaryPanel.transform.Find("bad_record_mac").gameObject;
        base.StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllCars, summaryPanel.transform.Find("7CBBBCF9441CFAB76E1890E46884EAE321F70C0BCB4981527897504BEC3E36A62BCDFA2304976540F6450085F2DAE145C22553B465763689180EA2571867423E").GetComponent<ScrollRect>(), true, true));
        foreach (CarInformation car in Singleton<Production>.Instance.cars)
        {
            // Each row again comes from the child whose index equals car.id, so container order
            // must match car ids.
            this.SetSummaryRowInformation(car, carsContainer.transform.GetChild(car.id).gameObject);
        }
    }

    /// <summary>
    /// Freezes the car's animation by disabling its Animator component rather than changing a
    /// parameter.
    /// </summary>
    private void StopDiscoveryAnimation(int _id, GameObject _discoveredCar)
    {
        // Ids already in discoveredCarIds, or listed in carsThatDoNotNeedToBeDiscovered, are
        // skipped. The id is added before the animator is touched, so a later call for the same
        // car from this method, StartDiscoveryAnimation or StartBuiltCarAnimation does nothing.
        if (!this.discoveredCarIds.Contains(_id) && !Singleton<Production>.Instance.carsThatDoNotNeedToBeDiscovered.Contains(_id))
        {
            this.discoveredCarIds.Add(_id);
            _discoveredCar.transform.Find("digest").GetComponent<Animator>().enabled = false;
        }
    }

    private void DisableAnimatorFlagOfCar(Animator _animator)
    {
        _animator.SetBool(pulseAnimatorParameter, false);
    }

    private void StartDiscoveryAnimation(int _id, GameObject _discoveredCar)
    {
        // Shares discoveredCarIds with StopDiscoveryAnimation, so if either runs first for an id
        // the other leaves that car's animator as it is.
        if (!this.discoveredCarIds.Contains(_id) && !Singleton<Production>.Instance.carsThatDoNotNeedToBeDiscovered.Contains(_id))
        {
            this.discoveredCarIds.Add(_id);
            _discoveredCar.transform.Find("invalid distance code").GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Turns one production row into the view for the car's status. The row must still hold all
    /// four child groups, because each branch destroys the three it does not use; Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    private void SetCarRowInformation(CarInformation _car, GameObject _row)
    {
        float num = 1355f;
        float num2 = 1529f;
        // Development time is the base time times 1355 times the upgrade multiplier; for example a
        // base of 2 and a multiplier of 0.9 give 2 × 1355 × 0.9 = 2439.
        float num3 = Singleton<Production>.Instance.timeOfDevelopment[_car.id] * num * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentTime, false, false);
        // When a Testing instance exists with shorterTime set, the computed time is replaced by a
        // fixed 870 regardless of car or upgrades.
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            num3 = 870f;
        }
        // The price is scaled the same way and rounded to the nearest whole number by
        // Convert.ToInt64; a base of 10 with a multiplier of 0.8 gives 10 × 1529 × 0.8 = 12232.
        long val = Convert.ToInt64(Singleton<Production>.Instance.priceOfDevelopment[_car.id] * num2 * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentPrice, false, false));
        GameObject gameObject = _row.transform.Find("\\n").gameObject;
        GameObject gameObject2 = _row.transform.Find("Perk").gameObject;
        GameObject obj = _row.transform.Find(" for invitation ").gameObject;
        GameObject obj2 = _row.transform.Find("/voting/").gameObject;
        // A car locked by prestige keeps only the prestige group and shows how much prestige it
        // needs; return skips the other branches.
        if (_car.carStatus == CarStatus.TooLowPrestige)
        {
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj);
            UnityEngine.Object.Destroy(obj2);
            TextMeshProUGUI component = gameObject.transform.Find("SUCCESS").GetComponent<TextMeshProUGUI>();
            string[] obj3 = new string[4]
            {
                LocalizationManager.GetTextTranslation(" not an OID"),
                "Brawo! \n Wybudowałeś swoje pierwsze stanowisko. Aktualnie nie ma surowców w magazynie. \n Kliknij w guzik, aby w szybki sposób uzupełnić ten surowiec.",
                LocalizationManager.GetTextTranslation(") "),
                null
            };
            obj3[3] = "description";
            // Index 2 is overwritten with the required prestige, so the final label is a
            // translated prefix, fixed text, the prestige number and a fixed suffix.
            obj3[2] = Singleton<Production>.Instance.prestigeRequired[_car.id].ToString();
            component.text = string.Concat(obj3);
            return;
        }
        // A car that can be developed keeps only the development group, with its time, its price
        // and a button to start development.
        if (_car.carStatus == CarStatus.CanBeDeveloped)
        {
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(obj);
            UnityEngine.Object.Destroy(obj2);
            gameObject2.transform.Find("/").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("SignUpEvent") + "Agreement algorithm not initialised" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(num3);
            gameObject2.transform.Find("listener").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(val) + Sprites.moneySprite;
            Button component2 = gameObject2.transform.Find("Clifford").GetComponent<Button>();
            component2.onClick.AddListener(delegate
            {
                // num3 and val are captured when the row is built, so a later change to upgrades
                // has no effect on this button until the row is rebuilt.
                Singleton<Production>.Instance.StartDevelopment(_car.id, num3, val);
            });
            PayButton payButton = component2.gameObject.AddComponent<PayButton>();
            // The PayButton is given the crystals type and the same val that StartDevelopment
            // receives.
            payButton.SetTypeAndPrice(PayButtonType.Crystals, val);
        }
        else if (_car.carStatus == CarStatus.DevelopmentInProgress)
        {
            // A car in development keeps only the progress group: a slider, a time label and a
            // skip button that calls EndDevelopment.
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj2);
            Slider component3 = obj.transform.Find("[Achievement] id={0}, name={1}, desc={2}, type={3}, revealed={4}, unlocked={5}, steps={6}/{7}").GetComponent<Slider>();
            TextMeshProUGUI component4 = obj.transform.Find("keep-alive").GetComponent<TextMeshProUGUI>();
            Button button = obj.transform.Find(skipDevelopmentButtonPath).GetComponent<Button>();
            button.onClick.AddListener(delegate
            {
                Singleton<Production>.Instance.EndDevelopment(_car.id);
            });
            button.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Retry") + "identifier" + Sprites.advertisementSprite;
            // UpdateImprovement receives the full duration num3 and the stored end time from
            // endOfDevelopment to drive the slider and label; it runs on this component, so it
            // stops with it.
            StartCoroutine(UpdateImprovement(num3, Singleton<Production>.Instance.endOfDevelopment[_car.id], component3, component4));
        }
        else
        {
            // A car that has been developed keeps only the built group, showing its sprite, its
            // type, its prices and buttons to manufacture it or open details.
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj);
            obj2.transform.Find("()I").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(_car.id);
            GameObject gameObject3 = obj2.transform.Find("Speed").gameObject;
            gameObject3.transform.Find("brainpoolP").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("HTTPConnection") + "KeepAliveTimeout" + Singleton<Production>.Instance.GetHumanizedCarType(_car);
            TextMeshProUGUI priceText = obj2.transform.Find("zh-SG").GetComponent<TextMeshProUGUI>();
            // Unset slots in priceParts are null, which string.Concat treats as empty, so only
            // indexes 0, 1, 2, 4 and 7 contribute text.
            string[] priceParts = new string[8];
            priceParts[1] = LocalizationManager.GetTextTranslation("Failed to send Abort request!");
            priceParts[0] = "yyyyMMddHHmmss.";
            priceParts[0] = DisplayedAmount.GetDisplayedAmount(_car.GetPriceOfMaterials());
            priceParts[4] = "Retry";
            priceParts[7] = DisplayedAmount.GetDisplayedAmount(_car.MinPrice());
            priceParts[2] = Sprites.moneySprite;
            priceText.text = string.Concat(priceParts);
            // Selecting a car and then refreshing Panel.AllCars rebuilds the rows so each one
            // re-evaluates whether it is the currently manufactured car.
            obj2.transform.Find("Lojalność").GetComponent<Button>().onClick.AddListener(delegate
            {
                Singleton<Production>.Instance.SetCurrentlyManufacturedCar(_car);
                Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
            });
            Button component5 = obj2.transform.Find("Samuel").GetComponent<Button>();
            // The row for the car Production is currently manufacturing keeps one marker child;
            // every other row keeps the alternative child.
            if (Singleton<Production>.Instance.currentlyManufacturedCar == _car)
            {
                UnityEngine.Object.Destroy(obj2.transform.Find("es").gameObject);
                component5.interactable = true;
                component5.transform.Find("04AA87CA22BE8B05378EB1C71EF320AD746E1D3B628BA79B9859F741E082542A385502F25DBF55296C3A545E3872760AB73617DE4A96262C6F5D9E98BF9292DC29F8F41DBD289A147CE9DA3113B5F0B8C00A60B1CE1D7E819D7A431D7C90EA0E5F").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("certificate_expired");
            }
            else
            {
                UnityEngine.Object.Destroy(obj2.transform.Find("WalutaString").gameObject);
                component5.interactable = false;
                component5.transform.Find("Sullivan").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("InputField");
                component5.onClick.AddListener(delegate
                {
                    ShowCarDetailsPanel(_car);
                });
            }
            // Runs the built-car animation only the first time this id is seen, through the shared
            // discoveredCarIds set.
            StartBuiltCarAnimation(_car.id, obj2);
        }
    }

    /// <summary>
    /// Does the same per-status row setup as SetCarRowInformation for the summary layout. It uses
    /// factors 18 and 181, calls GetUpgrade with both flags true, uses a testing override of 443
    /// and puts a Money PayButton on the develop button.
    /// </summary>
    private void SetSummaryRowInformation(CarInformation _car, GameObject _row)
    {
        float num = 18f;
        float num2 = 181f;
        // Example: a base time of 2 with a multiplier of 0.9 gives 2 × 18 × 0.9 = 32.4.
        float num3 = Singleton<Production>.Instance.timeOfDevelopment[_car.id] * num * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentTime, true, true);
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            num3 = 443f;
        }
        // Example: a base price of 10 with a multiplier of 0.8 gives 10 × 181 × 0.8 = 1448,
        // converted to a long.
        long val = Convert.ToInt64(Singleton<Production>.Instance.priceOfDevelopment[_car.id] * num2 * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.CarDevelopmentPrice, true, true));
        GameObject gameObject = _row.transform.Find("Burns").gameObject;
        GameObject gameObject2 = _row.transform.Find("Can't have a negative input length!").gameObject;
        GameObject obj = _row.transform.Find("Connecting state ShowWaitingRoomUI: room pcount:").gameObject;
        GameObject obj2 = _row.transform.Find("Exactly one of the field elements is null").gameObject;
        if (_car.carStatus == CarStatus.TooLowPrestige)
        {
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj);
            UnityEngine.Object.Destroy(obj2);
            TextMeshProUGUI component = gameObject.transform.Find("RAWRSASSA-PSS").GetComponent<TextMeshProUGUI>();
            // After the assignments, only indexes 0, 1 and 8 hold text; index 8 ends as the
            // required prestige, and the null slots concatenate as empty.
            string[] obj3 = new string[9];
            obj3[1] = LocalizationManager.GetTextTranslation("vi");
            obj3[1] = "Szkól";
            obj3[8] = LocalizationManager.GetTextTranslation("incompatible version");
            obj3[0] = "Can't use compressed functions. You need include the SharpZipLib and uncomment the define at the top of SimpleJSON";
            obj3[8] = Singleton<Production>.Instance.prestigeRequired[_car.id].ToString();
            component.text = string.Concat(obj3);
            return;
        }
        if (_car.carStatus == CarStatus.CanBeDeveloped)
        {
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(obj);
            UnityEngine.Object.Destroy(obj2);
            gameObject2.transform.Find("Field elements are not both instances of F2mFieldElement").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Ford") + "Rhaeto-Romanic" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(num3);
            gameObject2.transform.Find(" is too small for a read of ").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(val) + Sprites.moneySprite;
            Button component2 = gameObject2.transform.Find("Accept").GetComponent<Button>();
            // As in the production row, the captured time and price are the values from the moment
            // the row was built.
            component2.onClick.AddListener(delegate
            {
                Singleton<Production>.Instance.StartDevelopment(_car.id, num3, val);
            });
            PayButton payButton = component2.gameObject.AddComponent<PayButton>();
            payButton.SetTypeAndPrice(PayButtonType.Money, val);
        }
        else if (_car.carStatus == CarStatus.DevelopmentInProgress)
        {
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj2);
            Slider component3 = obj.transform.Find("Zmniejsz koszt wynalezienia auta o: /1/").GetComponent<Slider>();
            TextMeshProUGUI component4 = obj.transform.Find("Curtis").GetComponent<TextMeshProUGUI>();
            Button button = obj.transform.Find(skipDevelopmentButtonPath).GetComponent<Button>();
            button.onClick.AddListener(delegate
            {
                Singleton<Production>.Instance.EndDevelopment(_car.id);
            });
            button.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("2.5.29.18") + ", " + Sprites.advertisementSprite;
            // The progress slider and label are driven by the same UpdateImprovement coroutine as
            // the production row.
            StartCoroutine(UpdateImprovement(num3, Singleton<Production>.Instance.endOfDevelopment[_car.id], component3, component4));
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(gameObject2);
            UnityEngine.Object.Destroy(obj);
            obj2.transform.Find("4").GetComponent<Image>().sprite = Singleton<Production>.Instance.GetCarSprite(_car.id);
            GameObject gameObject3 = obj2.transform.Find("Division by zero error").gameObject;
            gameObject3.transform.Find("Cookie saving and loading disabled!").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("VideoManager#CaptureStateCallback") + "underground" + Singleton<Production>.Instance.GetHumanizedCarType(_car);
            TextMeshProUGUI priceText = obj2.transform.Find("Miguel").GetComponent<TextMeshProUGUI>();
            // After the assignments, index 0 holds the material price, index 1 the money sprite
            // and index 7 fixed text; the remaining nulls add nothing.
            string[] priceParts = new string[8]
            {
                LocalizationManager.GetTextTranslation("DEVELOPER_ERROR"),
                null,
                null,
                null,
                null,
                null,
                null,
                null
            };
            priceParts[0] = "/companies/";
            priceParts[7] = DisplayedAmount.GetDisplayedAmount(_car.MinPrice());
            priceParts[7] = "04015D4860D088DDB3496B0C6064756260441CDE4AF1771D4DB01FFE5B34E59703DC255A868A1180515603AEAB60794E54BB7996A70061B1CFAB6BE5F32BBFA78324ED106A7636B9C5A7BD198D0158AA4F5488D08F38514F1FDF4B4F40D2181B3681C364BA0273C706";
            priceParts[0] = DisplayedAmount.GetDisplayedAmount(_car.GetPriceOfMaterials());
            priceParts[1] = Sprites.moneySprite;
            priceText.text = string.Concat(priceParts);
            obj2.transform.Find("error decoding signature bytes.").GetComponent<Button>().onClick.AddListener(delegate
            {
                Singleton<Production>.Instance.SetCurrentlyManufacturedCar(_car);
                Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
            });
            Button component5 = obj2.transform.Find("unsupported coordinate system").GetComponent<Button>();
            // The car being manufactured gets a non-interactable button with a translated label.
            // Every other car gets an interactable button that opens ShowCarDetailsPanel for that
            // car.
            if (Singleton<Production>.Instance.currentlyManufacturedCar == _car)
            {
                UnityEngine.Object.Destroy(obj2.transform.Find("Porter").gameObject);
                component5.interactable = false;
                component5.transform.Find(".3").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("iloscKrysztalow");
            }
            else
            {
                UnityEngine.Object.Destroy(obj2.transform.Find("Not a valid RSA exponent").gameObject);
                component5.interactable = true;
                component5.transform.Find("Keep-Alive").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("logSignUp");
                component5.onClick.AddListener(delegate
                {
                    ShowCarDetailsPanel(_car);
                });
            }
            StartBuiltCarAnimation(_car.id, obj2);
        }
    }

    /// <summary>
    /// Hides the same TutorialStep.Production as the other two static hide methods.
    /// </summary>
    private static void HideBuiltLabTutorial()
    {
        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.Production);
    }

    private void ShowFreeBonusReceivedWindow()
    {
        Singleton<BonusesPanel>.Instance.FocusWindowOnBonus("Receive. forceReadRawContentLength: '{0:N0}', readPayloadData: '{1:N0}'");
    }

    /// <summary>
    /// Enables the Animator on the built row's child the first time an id is handled by any of the
    /// three animation methods; later calls for that id do nothing.
    /// </summary>
    private void StartBuiltCarAnimation(int _id, GameObject _builtCar)
    {
        if (!this.discoveredCarIds.Contains(_id) && !Singleton<Production>.Instance.carsThatDoNotNeedToBeDiscovered.Contains(_id))
        {
            this.discoveredCarIds.Add(_id);
            _builtCar.transform.Find("Encoder must be a json encoder!").GetComponent<Animator>().enabled = true;
        }
    }
}
