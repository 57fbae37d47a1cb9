/*
 * After the save game finishes loading, checks connectivity and whether the API manager already
 * holds a token. When offline, it marks the player offline and polls until a connection returns.
 * When online without a token, it registers the device, stores the encrypted token and commits the
 * save. On the non-migration path it also uploads country code, earned money, fans and prestige.
 * Failed registration shows either a date panel or an account-problem panel and reports the known
 * problem, with isOnline as the state these paths share.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NoInternetConnection : Singleton<NoInternetConnection>
{
    [HideInInspector]
    public bool isOnline = true;
    private List<GameObject> gameObjectsVisibleDuringNoInternet = new List<GameObject>();
    /// <summary>
    /// Seconds the polling coroutine waits between connection checks.
    /// </summary>
    private float timeBetweenRetries = 1f;

    private void OnEnable()
    {
        // OnStart is registered on every enable, so each save-loading event triggers a new
        // connection and token check.
        EventManager.AddListener("saveGameLoadingCompleted", OnStart);
    }

    void OnStart()
    {
        InternetConnectionChecker.CheckConnection(delegate (bool status)
        {
            // Offline passes false so no panel is shown yet, only polling starts; online without a
            // token registers as a migration (true).
            if (!status)
                OnNoInternetConnection(false);
            else if (Singleton<ApiManager>.Instance.HasToken())
                isOnline = true;
            else
                OnPlayerDidNotReceiveTokenAfterImportingData(true);
        });
    }

    private void OnServerError()
    {
        if (ProblemWithServer.showWrongDateInformation)
        {
            Singleton<ProblemWithServer>.Instance.TryToShowPanel();
            isOnline = false;
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.WrongDateAndToken);
        }
        else
        {
            ShowProblemWithAccountPanel();
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.TokenInVersion105);
        }
    }

    /// <summary>
    /// Registers device and sets auth token.
    /// </summary>
    private void OnPlayerDidNotReceiveTokenAfterImportingData(bool haveToCheckConnection)
    {
        Singleton<ApiManager>.Instance.Register(

            nick: Singleton<Player>.Instance.nick,

            migration: haveToCheckConnection,

            successCallback: delegate (JObject jObject)
            {
                var json = JObject.Parse(jObject.ToString());

                string authToken = (string)json.SelectToken("auth_token");

                if (!string.IsNullOrEmpty(authToken))
                {
                    Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(authToken));

                    Singleton<SaveGame>.Instance.ForceInstantCommit();

                    // Only the second, non-migration registration uploads player stats; a
                    // migration registration stops after storing and committing the token.
                    if (!haveToCheckConnection)
                    {
                        if (!string.IsNullOrEmpty(Player.Instance.countryCode))
                            Singleton<ApiManager>.Instance.SavePlayersCountryCode(
                                Player.Instance.countryCode,
                                null,
                                delegate
                                {
                                    // In both callbacks the stored country code is cleared in
                                    // memory and in the save, but only this one also switches to
                                    // offline handling.
                                    Player.Instance.countryCode = string.Empty;
                                    SaveGame.SaveString("countryCode", string.Empty, false);

                                    OnNoInternetConnection();
                                },
                                delegate
                                {
                                    Player.Instance.countryCode = string.Empty;
                                    SaveGame.SaveString("countryCode", string.Empty, false);
                                });

                        Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();

                        Singleton<ApiManager>.Instance.SavePlayersFans();

                        Singleton<ApiManager>.Instance.SavePlayersPrestige();
                    }
                }
                else
                {
                    OnServerError();
                }
            },

            notSuccessCallback: delegate
            {
                OnNoInternetConnection();
            },

            serverErrorCallback: delegate (string message)
            {
                // A "does not exist" message on the migration attempt retries once as a plain
                // registration; because the retry passes false, a second such message goes to
                // OnServerError instead of looping.
                if (message.Contains("does not exist") && haveToCheckConnection)
                    OnPlayerDidNotReceiveTokenAfterImportingData(false);
                else
                    OnServerError();
            });
    }

    public void OnNoInternetConnection(bool showImmediately = true)
    {
        if (showImmediately)
            TryToShowNoInternetConnectionPanel();

        // The poller starts only on the online-to-offline transition, and isOnline is set false
        // afterwards, so repeated calls while offline don't start extra coroutines.
        if (isOnline)
            StartCoroutine(CheckInternetConnection());

        isOnline = false;
    }

    private void TryToShowNoInternetConnectionPanel()
    {
        // Returns early so repeated offline events don't stack duplicate panels.
        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.NoInternetConnection))
            return;

        PanelManager.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.MediumOrange,
            Panel.NoInternetConnection,
            true,
            Direction.Left,
            delegate (GameObject containerForSmallPanel)
            { containerForSmallPanel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(CloseNoInternetConnectionPanel); },
            null,
            null,
            null,
            null,
            false,
            false,
            false,
            true);
    }

    /// <summary>
    /// Closes panel with no internet connection.
    /// </summary>
    private static void CloseNoInternetConnectionPanel()
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.NoInternetConnection);
    }

    private void ShowProblemWithAccountPanel()
    {
        PanelManager.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.MediumOrange,
            Panel.ProblemWithAccount,
            true,
            Direction.Left,
            null,
            null,
            null,
            null,
            null,
            false,
            false,
            false,
            true);

        // Hides the close button so the player can't dismiss the account-problem panel.
        PanelManager.Instance.GetCloseButton(Panel.ProblemWithAccount).gameObject.SetActive(false);
    }

    private IEnumerator CheckInternetConnection()
    {
        bool connected = false;

        // Each pass issues an asynchronous check and waits timeBetweenRetries; the loop ends only
        // after a callback reports true and sets connected, which also restores isOnline.
        while (!connected)
        {
            // check connection again
            InternetConnectionChecker.CheckConnection(delegate (bool status)
            {
                if (status)
                {
                    isOnline = true;
                    connected = true;
                }
            });

            yield return new WaitForSeconds(timeBetweenRetries);
        }
    }
}
