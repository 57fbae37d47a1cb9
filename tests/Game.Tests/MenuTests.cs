/*
 * Walks through the menu, settings, report form, cloud save, notifications, tutorial, mailbox,
 * testing panel and restarts using the controls a player taps. Each test checks both what the
 * screens show and what was saved. Options looks the settings panel's container up again on every
 * use, so it stays valid after the panel is reopened. Restart tests save with OnApplicationQuit
 * and PlayerPrefs.Save, then reset the engine and load scene 0 as a fresh launch would. The server
 * test restarts GameServer in a finally block so later tests find it running.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Player;

namespace Game.Tests
{
    /// <summary>The menu's and the settings' jobs in isb_Game, reached as the player's taps reach them.</summary>
    [Collection("engine")]
    public class MenuTests
    {
        static Transform Options => Shown(SettingsPanel.Instance, "Panel container");

        [Fact]
        public void SettingsTurnSoundAndMusicOffAndSwitchTheLanguage()
        {
            Player.NewGame();
            SettingsPanel.Instance.ShowPanel();

            Tap(Options.Find("Sound"));
            Tap(Options.Find("Music"));
            // Picks whichever of Polish and English is not already selected, so the tap always
            // changes the language.
            SystemLanguage other = global::Settings.Instance.selectedLanguage == SystemLanguage.Polish ? SystemLanguage.English : SystemLanguage.Polish;
            // The language buttons are taken to follow the order of the languages dictionary's
            // keys: the index of the chosen language among the keys is the child tapped.
            Tap(Options.Find("Languages container").GetChild(global::Settings.Instance.languages.Keys.ToList().IndexOf(other)));

            // The settings are read back from their saved JSON under "settings", so the check
            // covers what a restart would load, not just what is in memory.
            var saved = JsonConvert.DeserializeObject<SettingsData>(SaveGame.GetString("settings"));
            Assert.False(saved.isSoundOn);
            Assert.False(saved.isMusicOn);
            Assert.True(Options.Find("Sound/Off").gameObject.activeSelf);
            Assert.Equal(other, global::Settings.Instance.selectedLanguage);
            // The localization plug-in's current language must equal the enum's name, for example
            // "English".
            Assert.Equal(other.ToString(), LocalizationManager.CurrentLanguage);

            // The second start is the host in a new process, as the player's is: no plug-in keeps a language in memory.
            Host.Commands.Quit();
            // Host.dll runs under dotnet with both standard streams redirected. Its commands wait,
            // print the selected language and quit.
            var host = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Host.dll"))
                { RedirectStandardInput = true, RedirectStandardOutput = true });
            host.StandardInput.Write("wait 5\nget Settings.selectedLanguage\nquit\n");
            // Closing standard input ends the command list, and ReadToEnd then collects everything
            // the host printed until it exits.
            host.StandardInput.Close();
            string printed = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Assert.Contains("Settings.selectedLanguage = " + other, printed);
        }

        [Fact]
        public void ReportProblemSendsTheDescriptionToTheServerAndThanks()
        {
            Player.NewGame();
            ReportProblem.Instance.ShowPanel();
            Transform form = Shown(ReportProblem.Instance, "Report problem");
            InputField description = form.Find("Description InputField").GetComponent<InputField>();
            // Setting text alone does not end the edit, so onEndEdit is raised by hand, as when
            // the player leaves the field.
            description.text = "The forklift is stuck";
            description.onEndEdit.Invoke(description.text);

            Tap(form.Find("Report problem"));
            // Waits until the result panel is visible, then looks for the description among the
            // reports the test server received.
            Player.RunUntil(() => PanelManager.Instance.IsPanelVisible(Panel.ReportProblemResult));

            Assert.Contains(GameServer.GetErrorReports(), r => r.ToString().Contains("The forklift is stuck"));
            Assert.True(Shown(ReportProblemResultPanel.Instance, "Report problem result").Find("Thank you information").gameObject.activeSelf);
        }

        [Fact]
        public void ReportProblemKeepsItsButtonOffWhileTheDescriptionIsEmpty()
        {
            Player.NewGame();
            ReportProblem.Instance.ShowPanel();
            Transform form = Shown(ReportProblem.Instance, "Report problem");

            // Ending the edit with an empty text must leave the send button off.
            form.Find("Description InputField").GetComponent<InputField>().onEndEdit.Invoke("");

            Assert.False(form.Find("Report problem").GetComponent<Button>().interactable);
        }

        [Fact]
        public void ReportProblemOfflineShowsTheNoticeInsteadOfTheForm()
        {
            Player.NewGame();
            // Marks the game offline before the report form is asked for.
            NoInternetConnection.Instance.isOnline = false;

            ReportProblem.Instance.ShowPanel();

            Assert.False(PanelManager.Instance.IsPanelVisible(Panel.ReportProblem));
            Assert.True(PanelManager.Instance.IsPanelVisible(Panel.NoInternetConnection));
        }

        [Fact]
        public void CloudSaveThenLoadBringsTheSavedGameBackButKeepsTheDevicesSettings()
        {
            Player.NewGame();
            ulong savedMoney = global::Player.Instance.money;
            SettingsPanel.Instance.ShowPanel();
            Tap(Options.Find("Save"));
            Tap(Shown(SettingsPanel.Instance, "Load Save from cloud question").Find("Yes"));
            // Waits until the cloud holds a save before the game state is changed.
            Player.RunUntil(() => SaveGameCloud.Instance.saveGameIsAvailable);

            // Changing money after the save gives the load something to undo: the wait below ends
            // only when the money is back at the saved amount.
            global::Player.AddMoney(5000);
            PanelManager.Instance.TryToClosePanel(Panel.SaveGameCloudInformation);
            PanelManager.Instance.TryToClosePanel(Panel.Settings);
            SettingsPanel.Instance.ShowPanel();
            // Sound is turned off after the save. Had the load brought back the saved settings,
            // sound would be on again, so the final check shows the device's settings are kept.
            Tap(Options.Find("Sound"));
            Tap(Options.Find("Load"));
            Tap(Shown(SettingsPanel.Instance, "Load Save from cloud question").Find("Yes"));
            Player.RunUntil(() => global::Player.Instance.money == savedMoney);
            // One more second lets the reloaded Game scene settle.
            Engine.RunFor(1f);

            Assert.Equal(Host.Scenes.Game, SceneManager.GetActiveScene().name);
            Assert.False(global::Settings.Instance.data.isSoundOn); // the settings stay the device's
        }

        [Fact]
        public void CloudLoadIsOffWithoutACloudSave()
        {
            Player.NewGame();
            SettingsPanel.Instance.ShowPanel();

            // A new game has no cloud save yet, so Load is off while Save is on.
            Assert.False(Options.Find("Load").GetComponent<Button>().interactable);
            Assert.True(Options.Find("Save").GetComponent<Button>().interactable);
        }

        [Fact]
        public void PauseSetsTheNotificationsAndResumeCancelsThem()
        {
            Player.NewGame();

            // Pausing schedules four notifications, one of them ending with the given text, and
            // stores four countdowns under "NOTIFICATIONS".
            Engine.Broadcast("OnApplicationPause", true);

            Assert.Equal(4, Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Count);
            Assert.Contains(Assets.SimpleAndroidNotifications.NotificationManager.Scheduled, n => n.Message.EndsWith("przez 3 dni!"));
            Assert.Equal(4, JsonConvert.DeserializeObject<NotificationsData>(SaveGame.GetString("NOTIFICATIONS")).timeLeftToShowNotifications.Count);

            // Resuming cancels every scheduled notification.
            Engine.Broadcast("OnApplicationPause", false);

            Assert.Empty(Assets.SimpleAndroidNotifications.NotificationManager.Scheduled);
        }

        /// <summary>
        /// Reads the private currentTutorial field by reflection. When the field is null, ?. gives
        /// null, so a missing step compares as null instead of throwing.
        /// </summary>
        static TutorialStep? CurrentStep() =>
            ((TutorialMessageData)typeof(Tutorial).GetField("currentTutorial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Tutorial.Instance))?.name;

        [Fact]
        public void TutorialMovesFromTheFirstStandToItsBuildButton()
        {
            Player.NewGame();
            Assert.Equal(TutorialStep.EnteringNick, CurrentStep());

            // Tapping the first stand's create button moves the tutorial on, and a second lets the
            // next step show.
            Tap(GameObject.Find("Production line").transform.Find("Stand 1/Create button"));
            Engine.RunFor(1f);

            Assert.Contains(TutorialStep.EnteringNick, global::Player.Instance.tutorialData.shownTutorials);
            Assert.Equal(TutorialStep.BuildButton, CurrentStep());
        }

        [Fact]
        public void TutorialSkipEndsItForGood()
        {
            Player.NewGame();

            Tap(Tutorial.Instance.skipButton.transform);
            // After the skip, asking for a later step changes nothing, and the current step stays
            // where it was.
            Tutorial.Instance.TryToShow(TutorialStep.CarParked);

            Assert.True(global::Player.Instance.tutorialData.skip);
            Assert.False(Tutorial.Instance.skipButton.activeSelf);
            Assert.Equal(TutorialStep.EnteringNick, CurrentStep());
        }

        [Fact]
        public void MailboxListsTheMessagesOrSaysThereAreNone()
        {
            Player.NewGame();
            Menu.Instance.MailboxButton();
            // With no messages, the panel's notice shows the game's own wording.
            Assert.Equal("Brak wiadomości", Shown(MailboxPanel.Instance, "Panel container").Find("No messages").GetComponent<TMPro.TextMeshProUGUI>().text);

            Mailbox.Instance.AddMessage("Task completed");
            // A frame lets the panel rebuild its list with the new message.
            Engine.Frame();

            Transform panel = Shown(MailboxPanel.Instance, "Panel container");
            Assert.Equal("", panel.Find("No messages").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.Equal("Task completed", panel.Find("Scroll rect/Mask/Content/Message container(Clone)/Message").GetComponent<TMPro.TextMeshProUGUI>().text);
        }

        [Fact]
        public void TestingPanelAddsMoneyAndHidesItsControls()
        {
            Player.NewGame();
            ulong money = global::Player.Instance.money;

            Testing.Instance.AddMoney(5000);
            // Tapping the hide button hides the panel's other controls while the button itself
            // stays visible.
            Tap(Testing.Instance.hideShowButtonsButtons.transform);

            Assert.Equal(money + 5000UL, global::Player.Instance.money);
            Assert.False(Testing.Instance.shorterTimeToggle.gameObject.activeSelf);
            Assert.True(Testing.Instance.hideShowButtonsButtons.gameObject.activeSelf);
        }

        [Fact]
        public void SecondStartGoesStraightToTheGameWithTheSavedPlayer()
        {
            Player.NewGame("Returning");
            global::Player.AddMoney(777);
            ulong money = global::Player.Instance.money;
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();

            Engine.Reset();
            Host.Scenes.RegisterAll();
            // Scene 0 is loaded, as on a real launch.
            Engine.LoadSceneNow(0);
            bool registerShown = false;
            // registerShown latches through |=: once the Register scene is seen at any check, it
            // stays true and the wait ends there too. A register screen shown before the Game
            // scene is therefore never missed.
            Player.RunUntil(() => (registerShown |= SceneManager.GetActiveScene().name == Host.Scenes.Register) || SceneManager.GetActiveScene().name == Host.Scenes.Game);
            Engine.RunFor(1f);

            Assert.False(registerShown);
            Assert.Equal("Returning", global::Player.Instance.nick);
            Assert.Equal(money, global::Player.Instance.money);
        }

        [Fact]
        public void SecondStartReachesTheGameAlsoWhenTheServerTimeCannotBeHad()
        {
            Player.NewGame("Offline");
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            // The server is stopped before the restart, so the game cannot get the server time.
            GameServer.Stop();
            try
            {
                Engine.Reset();
                Host.Scenes.RegisterAll();
                Engine.LoadSceneNow(0);
                Player.RunUntil(() => SceneManager.GetActiveScene().name == Host.Scenes.Game);
                Engine.RunFor(1f);

                Assert.Equal("Offline", global::Player.Instance.nick);
            }
            finally
            {
                // Started again whatever happened, so the tests after this find the server running
                // and the game pointed at it.
                GameServer.StartAndPointGameAtIt();
            }
        }
    }
}
