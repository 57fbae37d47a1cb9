/*
 * Sends problem reports to the server through ApiManager coroutines. Users send them from the
 * report panel, unhandled exceptions are sent at most once per hour, and known problems are sent
 * until one send succeeds, then remembered in player data. Start loads the saved data and hooks
 * Unity's log callback, and ReportKnownProblem runs Start itself if it has not run yet. Screenshot
 * capture, existence check and base64 read-back are separate calls that callers must order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using Fabric.Crashlytics;
using System.Collections.Generic;

public class ReportProblemData
{
	/// <summary>
	/// Only filled from the success callback, so a problem whose send fails is sent again on the
	/// next call.
	/// </summary>
	public List<Problem> reportedProblems = new List<Problem>();
}

public class ReportProblem : Singleton<ReportProblem> {
    public const string screenshotFile = "screenshot.png";
    private InputField emailInputField;
    private InputField descriptionInputField;
    private Button reportButton;
    private ReportProblemData reportProblemData;
    private const int SCREENSHOT_MAX_HEIGHT = 400;
    private const int EXCEPTION_REPORT_INTERVAL_HOURS = 1;
    /// <summary>
    /// Starts at DateTime.MinValue, so the first exception after launch is always sent.
    /// </summary>
    private DateTime lastExceptionReportTime;

    private void SendReport() {
        Singleton<PanelManager>.Instance.ShowOnlyBackgroundForPanel(base.gameObject);
        // Fields are joined with single spaces, so an empty email still leaves its separator.
        string report = descriptionInputField.text + " " + emailInputField.text + " " + SystemInfo.operatingSystem + " " + SystemInfo.deviceModel + " Version: " + Application.version;
        // The user path passes true as the last argument and all three callbacks; the automatic
        // paths pass false.
        base.StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(report, SaveGame.GetSaveGameData(), OnReportSent, OnReportFailed, () => {
            Singleton<ReportProblemResultPanel>.Instance.ShowPanel(false);
        }, true));
    }
    private static void OnReportFailed() {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblem);
        Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
        Singleton<SettingsPanel>.Instance.TryToDisableReportProblemLoadAndSaveButtons();
    }
    private void LogMessageReceived(string condition, string stackTrace, LogType type) {
        if (type == LogType.Exception)
        {
            // Throttle: after a report at 10:00, an exception at 10:30 gives 0.5 hours, which is
            // below 1, so it is dropped.
            if ((Player.DateTimeUtcNow() - lastExceptionReportTime).TotalHours < EXCEPTION_REPORT_INTERVAL_HOURS)
            {
                return;
            }
            // The time is stamped before sending, so a failed send still blocks reports for the
            // hour.
            lastExceptionReportTime = Player.DateTimeUtcNow();
            base.StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(condition + " " + stackTrace, SaveGame.GetSaveGameData(), null, null, null, false));
        }
    }
    private static void OnReportSent() {
        Singleton<ReportProblemResultPanel>.Instance.ShowPanel(true);
    }
    public void ReportKnownProblem(Problem problem) {
        if (reportProblemData == null) {
            Start();
        }
        // Crashlytics gets the problem on every attempt until the server send succeeds.
        if (!reportProblemData.reportedProblems.Contains(problem)) {
            Crashlytics.RecordCustomException(problem.ToString(), string.Empty, string.Empty);
            base.StartCoroutine(Singleton<ApiManager>.Instance.AddErrorReport(problem.ToString(), SaveGame.GetSaveGameData(), () => {
                reportProblemData.reportedProblems.Add(problem);
                Singleton<Player>.Instance.SaveReportProblem(reportProblemData);
            }, null, null, false));
        }
    }
    public void ShowPanel() {
        // When offline the panel never opens; the no-internet notice appears and the settings
        // buttons are disabled instead.
        if (!Singleton<NoInternetConnection>.Instance.isOnline) {
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
            Singleton<SettingsPanel>.Instance.TryToDisableReportProblemLoadAndSaveButtons();
            return;
        }
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Opcje", Background.Large, Panel.ReportProblem, false, null, (GameObject panel) => {
            // Controls are found by child name each time the panel is built.
            emailInputField = panel.transform.Find("Email InputField").GetComponent<InputField>();
            descriptionInputField = panel.transform.Find("Description InputField").GetComponent<InputField>();
            descriptionInputField.onEndEdit.AddListener(OnDescriptionEndEdit);
            reportButton = panel.transform.Find("Report problem").GetComponent<Button>();
            reportButton.onClick.AddListener(SendReport);
            Button.ButtonClickedEvent backClicked = panel.transform.Find("Back").GetComponent<Button>().onClick;
            backClicked.AddListener(() => {
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ReportProblem);
            });
        }, null, null, null, null, false, false, false, true);
    }
    public string GetScreenshot() {
        string path = Path.Combine(Application.persistentDataPath, screenshotFile);
        // ReadAllBytes throws when the file is absent, so check WasScreenshotSaved first.
        byte[] bytes = File.ReadAllBytes(path);
        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        ImageConversion.LoadImage(texture, bytes);
        // Scales to height 400 and keeps the aspect ratio: 1920x1080 gives 400*1.777… → 711 wide.
        if (SCREENSHOT_MAX_HEIGHT < Screen.height) {
            TextureScale.Bilinear(texture, Convert.ToInt32(400f * ((float)Screen.width / (float)Screen.height)), SCREENSHOT_MAX_HEIGHT);
        }
        // Deleting the file makes WasScreenshotSaved false until the next capture.
        File.Delete(path);
        return Convert.ToBase64String(ImageConversion.EncodeToPNG(texture));
    }
    private void OnDescriptionEndEdit(string text) {
        (reportButton as Selectable).interactable = text.Length > 0;
    }
    public void TakeScreenshot() {
        // The editor needs the full path; other platforms pass the bare name and are read back
        // from persistentDataPath.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/screenshot.png");
        } else {
            ScreenCapture.CaptureScreenshot(screenshotFile);
        }
    }
    public bool WasScreenshotSaved() {
        return File.Exists(Path.Combine(Application.persistentDataPath, screenshotFile));
    }
    private void Start() {
        // The guard keeps the log handler from being subscribed twice when ReportKnownProblem
        // calls Start.
        if (reportProblemData != null) {
            return;
        }
        reportProblemData = Singleton<Player>.Instance.reportProblemData;
        Application.logMessageReceived += LogMessageReceived;
    }
}
