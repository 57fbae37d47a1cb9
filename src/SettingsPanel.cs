/*
 * Builds and wires the Settings panel: exit, sound, music, language, new game, report-problem and
 * cloud load/save controls. ShowPanel asks PanelManager to build the panel, and its build callback
 * runs InformationInPanel, which fills labels and attaches listeners. The cloud buttons go through
 * a yes/no question, then a progress panel and an internet check, before SaveGameCloud loads or
 * saves. The result handlers reuse one information panel. The button fields stored during the
 * build are read later by TryToDisableReportProblemLoadAndSaveButtons.
 */
using System;
using System.Collections.Generic;
using Fabric.Crashlytics;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsPanel : Singleton<SettingsPanel>
{
    /// <summary>
    /// Assigned on every panel build in InformationInPanel;
    /// TryToDisableReportProblemLoadAndSaveButtons reads these three, so they hold the most
    /// recently built panel's buttons.
    /// </summary>
    private Button reportProblemButton;
    private Button downloadCloudSaveFromAPIButton;
    private Button sendDataToCloudAPIButton;
    private GameObject languagesContainer;
    private TextMeshProUGUI text;
    /// <summary>
    /// Cached delegates, created on first use and reused for every later panel build, so each build
    /// adds the same delegate instance.
    /// </summary>
    private static UnityAction onClickExit;
    private static UnityAction onClickSound;
    private static UnityAction onClickMusic;
    private static UnityAction onClickNewGame;
    private static UnityAction onClickReportProblem;

    /// <summary>
    /// Shows a yes/no question whose wording and action depend on load. Yes closes the question and
    /// shows a progress panel without a close button. It then checks the connection and calls Load
    /// when load is true, Save when false, or the no-internet handler when offline.
    /// </summary>
    private void AreYouSureQuestion(bool load)
    {
        PanelManager.Instance.ShowPanel(gameObject, "", Background.VerySmall, Panel.LoadSaveFromCloudQuestion, false, null, delegate(GameObject panel)
        {
            panel.transform.Find("Question").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(string.Concat("Czy na pewno chcesz ", load ? "wczytać" : "zapisać", " dane z chmury?"));
            panel.transform.Find("Yes").GetComponent<Button>().onClick
                .AddListener(delegate
                {
                    PanelManager.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
                    ShowInformationPanel(string.Concat("Trwa ", load ? "wczytywanie" : "zapisywanie", "..."),
                        false);
                    InternetConnectionChecker.CheckConnection(delegate(bool hasInternetConnection)
                    {
                        if (!hasInternetConnection)
                            OnNoInternetConnection();
                        else if (load)
                            Singleton<SaveGameCloud>.Instance.Load();
                        else
                            SaveGameCloud.Save();
                    });
                });
            panel.transform.Find("No").GetComponent<Button>().onClick.AddListener(delegate
            {
                PanelManager.Instance.TryToClosePanel(Panel.LoadSaveFromCloudQuestion);
            });
        }, null, null, null, null, false, false, false, true);
    }

    private void InformationInPanel(GameObject panel)
    {
        if (onClickExit == null)
            onClickExit = QuitGame;
        // The listener is attached on each build without removing earlier ones, so the panel's
        // buttons are expected to be fresh per build.
        panel.transform.Find("Exit").GetComponent<Button>().onClick.AddListener(onClickExit);
        panel.transform.Find("Your nickname").GetComponent<TextMeshProUGUI>().text =
            LocalizationManager.GetTextTranslation("Twój nick:") + " " + Singleton<Player>.Instance.nick;
        panel.transform.Find("Terms and Conditions").GetComponent<TextMeshProUGUI>().text = OpenHyperlinks.GetLink(OpenHyperlinks.termsAndConditionsUrl, "Terms and Conditions");
        panel.transform.Find("Privacy Policy").GetComponent<TextMeshProUGUI>().text = OpenHyperlinks.GetLink(OpenHyperlinks.privacyPolicyUrl, "Privacy Policy");
        Button soundButton = panel.transform.Find("Sound").GetComponent<Button>();
        if (onClickSound == null)
        {
            // Toggling a setting refreshes the Settings panel so the Off overlay below reflects
            // the new state.
            onClickSound = delegate
            {
                Singleton<Settings>.Instance.ToggleSound();
                Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
            };
        }
        soundButton.onClick.AddListener(onClickSound);
        // The Off child is shown when sound is off, marking the button's current state.
        soundButton.transform.Find("Off").gameObject
            .SetActive(!Singleton<Settings>.Instance.data.isSoundOn);
        Button button = panel.transform.Find("Music").GetComponent<Button>();
        if (onClickMusic == null)
        {
            onClickMusic = delegate
            {
                Singleton<Settings>.Instance.ToggleMusic();
                Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Settings);
            };
        }
        button.onClick.AddListener(onClickMusic);
        button.transform.Find("Off").gameObject
            .SetActive(!Singleton<Settings>.Instance.data.isMusicOn);
        SetLanguages(panel);
        if (onClickNewGame == null)
            onClickNewGame = ShowBankruptcyPanel;
        panel.transform.Find("New game").GetComponent<Button>().onClick.AddListener(onClickNewGame);
        reportProblemButton = panel.transform.Find("Report problem").GetComponent<Button>();
        if (onClickReportProblem == null)
            onClickReportProblem = ShowReportProblem;
        reportProblemButton.onClick.AddListener(onClickReportProblem);
        // Report problem gets its listener but is then hidden.
        reportProblemButton.gameObject.SetActive(false);
        downloadCloudSaveFromAPIButton = panel.transform.Find("Load").GetComponent<Button>();
        sendDataToCloudAPIButton = panel.transform.Find("Save").GetComponent<Button>();
        // Load needs all of: Android, an authenticated social user, an available cloud save and an
        // API token. Save needs the same minus the available save. For example, on Android, signed
        // in with a token but no cloud save, only Save is interactable.
        downloadCloudSaveFromAPIButton.interactable = Application.platform == RuntimePlatform.Android && Social.localUser.authenticated && Singleton<SaveGameCloud>.Instance.saveGameIsAvailable && Singleton<ApiManager>.Instance.HasToken();
        sendDataToCloudAPIButton.interactable = Application.platform == RuntimePlatform.Android && Social.localUser.authenticated && Singleton<ApiManager>.Instance.HasToken();
        downloadCloudSaveFromAPIButton.onClick.AddListener(delegate
        {
            AreYouSureQuestion(true);
        });
        sendDataToCloudAPIButton.onClick.AddListener(AskBeforeSaving);
    }

    /// <summary>
    /// Closes any open information panel first, so the progress, success and error messages replace
    /// each other. waitingPanelIsActive sets whether the close button shows: false while work runs
    /// (no closing), true for final results.
    /// </summary>
    private void ShowInformationPanel(string information, bool waitingPanelIsActive)
    {
        PanelManager.Instance.TryToClosePanel(Panel.SaveGameCloudInformation);
        PanelManager.Instance.ShowPanel(gameObject, "", Background.SmallRectangular, Panel.SaveGameCloudInformation, false, null, delegate(GameObject panel)
        {
            // Keeps the label in the text field; the information string is passed through
            // localization before display.
            text = panel.transform.Find("Information").GetComponent<TextMeshProUGUI>();
            text.text = LocalizationManager.GetTextTranslation(information);
            Singleton<PanelManager>.Instance.GetCloseButton(Panel.SaveGameCloudInformation).gameObject.SetActive(waitingPanelIsActive);
        }, null, null, null, null, false, false, false, true);
    }

    /// <summary>
    /// Fills one child slot of the languages container per entry in Settings.languages, in
    /// dictionary enumeration order. The container needs at least as many children as there are
    /// languages, because slotIndex walks the children without a bounds check.
    /// </summary>
    private void SetLanguages(GameObject panel)
    {
        GameObject languagesContainer = panel.transform.Find("Languages container").gameObject;
        int slotIndex = 0;
        using (Dictionary<SystemLanguage, Language>.Enumerator enumerator = Singleton<Settings>.Instance.languages.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                // Declared inside the loop so each click handler captures its own language, not
                // the last one enumerated.
                KeyValuePair<SystemLanguage, Language> localLanguage = enumerator.Current;
                bool isSelected = Singleton<Settings>.Instance.selectedLanguage == localLanguage.Key;
                GameObject languageSlot = languagesContainer.transform.GetChild(slotIndex++).gameObject;
                languageSlot.transform.Find("Background").GetComponent<Image>().enabled = isSelected;
                languageSlot.transform.Find("Name").GetComponent<TextMeshProUGUI>().text = localLanguage.Value.name;
                languageSlot.transform.Find("Flag").GetComponent<Image>().sprite
                    = Singleton<Flags>.Instance.GetCountryFlag(localLanguage.Value.countryCode);
                // Only unselected languages get a click handler; clicking sets the language and
                // refreshes the panel.
                if (!isSelected)
                {
                    languageSlot.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        Singleton<Settings>.Instance.SetSelectedLanguage(localLanguage.Key);
                        PanelManager.Instance.TryToRefreshPanel(Panel.Settings);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Reports the load failure only while Settings is visible; otherwise it does nothing.
    /// </summary>
    public void OnLoadError()
    {
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Settings))
        {
            ShowInformationPanel("Nie udało się wczytać stanu gry", true);
        }
    }

    public void ShowPanel()
    {
        ShowPanel(true);
    }

    /// <summary>
    /// The build callback fills the panel. The second callback closes Settings and reopens it with
    /// with_saving_tutorial false.
    /// </summary>
    public void ShowPanel(bool with_saving_tutorial)
    {
        PanelManager.Instance.ShowPanel(gameObject, "Opcje", Background.Large, Panel.Settings, with_saving_tutorial, Direction.Right, delegate(GameObject panel)
        {
            InformationInPanel(panel);
        }, delegate
        {
            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Settings);
            ShowPanel(false);
        }, null, null, null, false, false, false, with_saving_tutorial);
    }

    /// <summary>
    /// Does nothing unless Settings is visible, since the button fields come from the last build.
    /// </summary>
    public void TryToDisableReportProblemLoadAndSaveButtons()
    {
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Settings))
        {
            reportProblemButton.interactable = false;
            downloadCloudSaveFromAPIButton.interactable = false;
            sendDataToCloudAPIButton.interactable = false;
        }
    }

    /// <summary>
    /// A failure while showing the message is recorded to Crashlytics with its message and stack
    /// trace and is not rethrown.
    /// </summary>
    public void OnSaveSucces()
    {
        try
        {
            ShowInformationPanel("Stan gry został nadpisany poprawnie", true);
        }
        catch (Exception e)
        {
            Crashlytics.RecordCustomException(e.Message, "SettingsPanel - OnSaveSuccess - NullReferenceException",
                e.StackTrace);
        }
    }

    private static void QuitGame()
    {
        Application.Quit();
    }

    private static void ShowReportProblem()
    {
        Singleton<ReportProblem>.Instance.ShowPanel();
    }

    private static void ShowBankruptcyPanel()
    {
        Singleton<BankruptcyPanel>
            .Instance.Show();
    }

    private void AskBeforeSaving()
    {
        AreYouSureQuestion(false);
    }

    /// <summary>
    /// Closes the progress panel, hands off to NoInternetConnection with true, then disables the
    /// report, load and save buttons if Settings is open.
    /// </summary>
    private void OnNoInternetConnection()
    {
        PanelManager.Instance.TryToClosePanel(Panel.SaveGameCloudInformation);
        Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
        TryToDisableReportProblemLoadAndSaveButtons();
    }

    /// <summary>
    /// Shown with a close button so the user can dismiss the error.
    /// </summary>
    public void OnSaveError()
    {
        ShowInformationPanel("Nie udało się nadpisać stanu gry", true);
    }
}
