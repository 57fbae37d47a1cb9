/*
 * Builds small JSON bodies for player-data, company, vote, upgrade and chat endpoints and starts
 * coroutines that send them through the Post, Put, Get and Delete helpers. The shown Post and
 * Delete helpers wait on Request and pass the finished HTTPRequest to HandleResult. HandleResult
 * sorts the outcome into transport error, server error or parsed success. Several save methods
 * return early when NoInternetConnection reports offline and pass no callbacks, so nothing learns
 * their result. The token field is filled either by Load from saved data or by OnRegistered.
 * CheckIfRequestTakesTooLong polls a request and records a Crashlytics exception if the request is
 * still unfinished after its time limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using DG.Tweening;
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public partial class ApiManager : Singleton<ApiManager> 
{
    /// <summary>
    /// Any level of 2 or lower, including zero and negatives, creates the upgrade with a POST whose
    /// body is a one-item upgrades list. A higher level updates the named upgrade with a PUT and a
    /// flat body. For example, level 3 of "office" sends a PUT to UpdateCompanyUpgrade("office")
    /// with upgrade_name "office", upgrade_level 3 and the points to subtract.
    /// </summary>
    public void SaveCompanyUpgrade(int level, string upgradeName, int pointsToSubtract, UnityAction onSuccess, UnityAction onFail)
    {
        if(level <= 2)
        {
            CompanyUpgradeContainerJSON upgradeJSON = new CompanyUpgradeContainerJSON();
            // The container's upgrades field is a list, so the single upgrade is wrapped in a
            // one-element list.
            upgradeJSON.upgrades = new List<CompanyUpgradeJSON> ( new CompanyUpgradeJSON[] { new CompanyUpgradeJSON { name = upgradeName, level = level } } );
            upgradeJSON.company_points_to_subtract = pointsToSubtract;

            IEnumerator coroutine = Post(ApiUrls.GetOrAddCompanyUpgrade(), JsonConvert.SerializeObject(upgradeJSON, Newtonsoft.Json.Formatting.None), onSuccess, onFail, null, true, true);
            StartCoroutine(coroutine);
        }
        else
        {
            JObject upgradeJSON = new JObject();
            upgradeJSON.Add(new JProperty("upgrade_name", upgradeName));
            upgradeJSON.Add(new JProperty("upgrade_level", level));
            upgradeJSON.Add(new JProperty("company_points_to_subtract", pointsToSubtract));

            IEnumerator coroutine = Put(ApiUrls.UpdateCompanyUpgrade(upgradeName), upgradeJSON.ToString(Formatting.None), onSuccess, onFail, null, true);
            StartCoroutine(coroutine);
        }
    }

    /// <summary>
    /// Sends Player.earnedMoney as money_earned to the player's record, keyed by nick, without
    /// callbacks, so a failure goes unnoticed here.
    /// </summary>
    public void SavePlayersEarnedMoney()
    {
        if(!Singleton<NoInternetConnection>.Instance.isOnline) return;

        JObject playerDataJsonObject = new JObject();
        playerDataJsonObject.Add(new JProperty("money_earned", Singleton<Player>.Instance.earnedMoney));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
                playerDataJsonObject.ToString(Formatting.None), null, null, null, false);

        StartCoroutine(coroutine);
    }

    public void SavePlayersCountryCode(string countryCode, UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        JObject playerDataJsonObject = new JObject();
        playerDataJsonObject.Add(new JProperty("country_code", countryCode));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
                playerDataJsonObject.ToString(Formatting.None), onSuccess, onFail, noInternetConnection, noInternetConnection != null);

        StartCoroutine(coroutine);
    }

    /// <summary>
    /// If the check finds the device online, the failure is treated as an API problem. The response
    /// text, or empty when there was no response, goes to onNoInternetConnection, and then the URL
    /// path decides between a scene change and a problem report. If the device is offline,
    /// NoInternetConnection handles it.
    /// </summary>
    private void CheckInternetConnectionToHandleResultVariant(HTTPRequest httpRequest, UnityAction<string> onNoInternetConnection, UnityAction onRefreshSuccess)
    {
        try
        {
            InternetConnectionChecker.CheckConnection((isOnline) => 
                {
                    if(isOnline)
                    {
                        var responseMessage = httpRequest.Response == null ? string.Empty : httpRequest.Response.DataAsText;
                        if(onNoInternetConnection != null) onNoInternetConnection(responseMessage);

                        if(IsRefundUrl(httpRequest.Uri.AbsolutePath))
                        {
                            Debug.LogError("Refund url");
                            // This loads the scene one build index after the active one, so the
                            // active scene must not be the last scene in the build settings.
                            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                        }
                        else
                        {
                            Debug.LogError("Api error. Cannot handle url: " + httpRequest.Uri.AbsolutePath);
                            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.ApiManagerApiError);
                        }
                    }
                    else Singleton<NoInternetConnection>.Instance.OnNoInternetConnection();
                });
        }
        catch
        {
            // An exception that escapes CheckConnection is recorded with the request URI and
            // reported as a connection-check problem instead of propagating.
            Crashlytics.RecordCustomException("success", httpRequest.Uri.ToString(), string.Empty);
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.CheckInternetConnection);
        }
    }

    /// <summary>
    /// The votee name is sent as indented JSON through the seven-argument Post overload.
    /// </summary>
    public void AddOrDeleteVote(string name, UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection) 
    {
        JObject voteJsonObject = new JObject();
        voteJsonObject.Add(new JProperty("votee_name", name));

        IEnumerator coroutine = Post(ApiUrls.GetAddOrDeleteVote(),
            voteJsonObject.ToString(Formatting.Indented), onSuccess, onFail, noInternetConnection, false, false);

        StartCoroutine(coroutine);
    }

    /// <summary>
    /// The login sent in the body comes from Player.nick, so this can only remove the current
    /// player.
    /// </summary>
    public void LeaveCompanyVariant(UnityAction onSuccess, UnityAction onFail, UnityAction onNoInternetConnection) 
    {
        JObject requestParams = new JObject();
        requestParams.Add(new JProperty("login", Singleton<Player>.Instance.nick));

        var ienumerator = Put(ApiUrls.LeaveCompany(), requestParams.ToString(Formatting.Indented), onSuccess, 
            onFail, onNoInternetConnection, true);

        StartCoroutine(ienumerator);
    }

    public void SaveOriginalPlayersMoney() 
    {
        if(!Singleton<NoInternetConnection>.Instance.isOnline) return;

        JObject playerDataJsonObject = new JObject();
        // A negative balance is saved as 0 under showOriginal; otherwise Player.money is sent
        // unchanged.
        playerDataJsonObject.Add(new JProperty("showOriginal", Singleton<Player>.Instance.hasNegativeAmountOfMoney ? 0 : Singleton<Player>.Instance.money));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
        playerDataJsonObject.ToString(Formatting.None), null, null, null, true);

        StartCoroutine(coroutine);
    }

    /// <summary>
    /// The target company comes from Player.company, so this only changes the current player's
    /// company.
    /// </summary>
    public void SetCompanyPrestige(int prestige, UnityAction onSuccess, UnityAction onFail, UnityAction onNoInternetConnection)
    {
        JObject prestigeJSON = new JObject();
        prestigeJSON.Add(new JProperty("prestige", prestige));

        IEnumerator coroutine = Put(ApiUrls.GetOrModifyCompany(Singleton<Player>.Instance.company), prestigeJSON.ToString(Formatting.None), 
            onSuccess, onFail, onNoInternetConnection, true);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Unlike SetCompanyPrestige, the company key is a parameter, so the URL may name a company
    /// other than Player.company.
    /// </summary>
    public void SetCompanyName(string company, string newName, UnityAction onSuccess, UnityAction onFail, UnityAction onNoInternetConnection) 
    {
        JObject requestJSON = new JObject();
        requestJSON.Add(new JProperty("company_name", newName));
        
        IEnumerator coroutine = Put(ApiUrls.GetOrModifyCompany(company), requestJSON.ToString(Formatting.None), 
            onSuccess, onFail, onNoInternetConnection, true);
        StartCoroutine(coroutine);
    }

    public void DeletePlayersMultiWindowState()
    {
        // Skipped when offline. The multi-window state is sent as a boolean flag.
        if(!Singleton<NoInternetConnection>.Instance.isOnline) return;

        JObject playerMultiWindowStateJSON = new JObject();
        var enabled = false; // no member of Player keeps a multi-window state: it is sent as cleared
        playerMultiWindowStateJSON.Add(new JProperty("multi_window_enabled", enabled));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), playerMultiWindowStateJSON.ToString(Formatting.Indented), 
            null, null, null, true);

        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Each call updates one field, and the value is always sent as a JSON string. For example,
    /// fieldName "level" with value "5" sends {"level": "5"}, not a number.
    /// </summary>
    public void SavePlayerData(string login, string fieldName, string value, UnityAction onSuccess, UnityAction onFail, UnityAction onNoInternetConnection)
    {
        JObject playerDataJsonObject = new JObject();
        playerDataJsonObject.Add(new JProperty(fieldName, value));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(login), playerDataJsonObject.ToString(Formatting.Indented), 
            onSuccess, onFail, onNoInternetConnection, true);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// This method and GetVotingResults hit the same URL and differ only in the boolean flags
    /// passed to Get.
    /// </summary>
    public void GetVotingResultsAndSaveToken(UnityAction<JObject> onSuccess) 
    {
        IEnumerator coroutine = Get(ApiUrls.GetVotingResults(), onSuccess, null, null, true, false, false);
        StartCoroutine(coroutine);
    }

    public void GetVotingResults(UnityAction<JObject> onSuccess) 
    {
        IEnumerator coroutine = Get(ApiUrls.GetVotingResults(), onSuccess, null, null, false, true, false);
        StartCoroutine(coroutine);
    }

    public void RegisterCompany(string companyName, UnityAction onSuccess, UnityAction onFail,
        UnityAction<string> noInternetConnection) 
    {
        JObject registerRequest = new JObject();
        registerRequest.Add(new JProperty("company_name", companyName));

        // The six-argument Post leaves saveAuthToken at true, so a 403 response fires the "1e"
        // event instead of calling onSuccess.
        IEnumerator coroutine = Post(ApiUrls.registerCompany, registerRequest.ToString(Formatting.None), onSuccess, 
            onFail, noInternetConnection);
        StartCoroutine(coroutine);
    }

    public void SetCompanyPasswordHashVariant(string hash, UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        JObject hashJSON = new JObject();
        hashJSON.Add(new JProperty("company_password_hash", hash));

        // The hash is stored under the current Player.company, and the final Put flag is false.
        IEnumerator coroutine = Put(ApiUrls.GetOrSetCompanyPasswordHash(Singleton<Player>.Instance.company),
            hashJSON.ToString(Formatting.Indented), onSuccess, onFail, noInternetConnection, false);
        StartCoroutine(coroutine);
    }

    public void PlayerBankrupted(UnityAction onSuccess, UnityAction onFail, UnityAction onNoInternetConnection)
    {
        JObject bankruptRequest = new JObject();
        bankruptRequest.Add(new JProperty("login", Singleton<Player>.Instance.nick));

        // Registers the current nick as bankrupt using the seven-argument Post overload.
        IEnumerator coroutine = Post(ApiUrls.GetOrAddBankruptPlayer(), bankruptRequest.ToString(Formatting.Indented), onSuccess,
            onFail, onNoInternetConnection, true, false);
        StartCoroutine(coroutine);
    }

    public void SaveCompanyField(string password, string fieldData, UnityAction onSuccess, 
        UnityAction onFail, UnityAction onNoInternetConnection)
    {
        JObject fieldDataJSON = new JObject();
        fieldDataJSON.Add(new JProperty("field_data", fieldData));

        // The password parameter is what builds the GetOrModifyCompany URL, and the body carries
        // only field_data.
        IEnumerator coroutine = Put(ApiUrls.GetOrModifyCompany(password), fieldDataJSON.ToString(Formatting.Indented), onSuccess, 
            onFail, onNoInternetConnection, false);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// The post waits for Request and then lets HandleResult classify the result. The parsed
    /// JObject is discarded, because callers only receive a parameterless onSuccess.
    /// </summary>
    private IEnumerator Post(string url, string jsonRequest, UnityAction onSuccess, UnityAction onFail, 
            UnityAction<string> noInternetConnection, bool saveAuthToken = true)
    {
        yield return Request(url, jsonRequest, RequestType.Post, (BestHTTP.HTTPRequest httpRequest) => 
        {
            HandleResult(httpRequest, (result) => 
            {
                if(saveAuthToken) 
                {
                    // Response is non-null here, because HandleResult reaches the success action
                    // only after parsing Response.DataAsText. A 403 fires the event and returns,
                    // so onSuccess does not run.
                    if (httpRequest.Response.StatusCode == 403)
                    {
                        EventManager.TriggerEvent("1e");
                        return;
                    }

                    if (onSuccess != null)
                        onSuccess();
                }
                else 
                {
                    // Without the flag, any successfully parsed response counts as success,
                    // including a 403.
                    if(onSuccess != null)
                    onSuccess();
                }
            }, onFail, noInternetConnection);
        });
    }

    public void SavePlayersMoney()
    {
        if(!Singleton<NoInternetConnection>.Instance.isOnline) return;

        JObject playerDataJsonObject = new JObject();
        // As in SaveOriginalPlayersMoney, a negative balance is clamped to 0, but this one is
        // stored under the money field.
        playerDataJsonObject.Add(new JProperty("money", Singleton<Player>.Instance.hasNegativeAmountOfMoney ? 0 : Singleton<Player>.Instance.money));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
                playerDataJsonObject.ToString(Formatting.None), null, null, null, false);
    
        StartCoroutine(coroutine);
    }

    public void GetMiniGameResultsVariant(bool isInitialized, UnityAction<JObject> onSuccess, 
        UnityAction onFail, UnityAction noInternetConnection)
    {
        // The company comes from Player.company, and isInitialized is passed to ApiUrls when it
        // builds the URL.
        IEnumerator coroutine = Get(ApiUrls.GetMiniGameResults(Singleton<Player>.Instance.company, isInitialized),
            onSuccess, onFail, noInternetConnection, false, true, false);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// RemoveListener must receive the same handlers that were registered, Load and OnRegistered,
    /// under the same event names, or the listeners stay attached.
    /// </summary>
    private void RemoveListeners()
    {
        EventManager.RemoveListener("saveGameLoadingCompleted", Load);
        EventManager.RemoveListener<string, string>("registered", OnRegistered);
    }

    public void RegisterCompanyWithoutSavingToken(string companyName, UnityAction onSuccess, UnityAction onFail,
        UnityAction<string> noInternetConnection) 
    {
        JObject registerRequest = new JObject();
        registerRequest.Add(new JProperty("company_name", companyName));

        // Passing false skips the 403 check, so onSuccess runs for any parsed response.
        IEnumerator coroutine = Post(ApiUrls.registerCompany, registerRequest.ToString(Formatting.None), onSuccess, 
            onFail, noInternetConnection, false);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// The login argument is ignored. The token is passed through XORCipher.Encrypt, then kept in
    /// the field and also saved under authToken, so Load later reads back the same processed value.
    /// </summary>
    private void OnRegistered(string login, string token)
    {
        this.token = XORCipher.Encrypt(token);
        SaveGame.SaveString("authToken", this.token, false);
    }

    public void SavePlayersCrystals()
    {
        if(!Singleton<NoInternetConnection>.Instance.isOnline) return;

        JObject playerDataJsonObject = new JObject();
        // Sends only the crystal count, and like the other fire-and-forget saves it is skipped
        // while offline.
        playerDataJsonObject.Add(new JProperty("crystals", Singleton<Player>.Instance.crystals));

        IEnumerator coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), 
            playerDataJsonObject.ToString(Formatting.None), null, null, null, false);

        StartCoroutine(coroutine);
    }

    private void Load()
    {
        // When the authToken key is absent the default is null, so HasAuthToken then returns
        // false.
        token = SaveGame.GetString("authToken", null);
    }

    private IEnumerator Delete(string url, UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        // DELETE requests carry an empty body.
        yield return Request(url, string.Empty, RequestType.Delete, (BestHTTP.HTTPRequest httpRequest) => 
        {
            HandleResult(httpRequest, (result) => 
            {
                if (onSuccess != null)
                    onSuccess();
            }, onFail, 
            (response) => noInternetConnection?.Invoke());
        });
    }

    public void SaveCompanyChatMessage(string hash, UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        JObject messageJson = new JObject();
        messageJson.Add(new JProperty("hash", hash));

        // Posts only the message hash, using the seven-argument overload.
        IEnumerator coroutine = Post(ApiUrls.GetOrAddCompanyChatMessage(), messageJson.ToString(Formatting.None), onSuccess, onFail, noInternetConnection, true, true);
        StartCoroutine(coroutine);
    }

    public bool HasAuthToken()
    {
        // An empty token counts as missing, just like null.
        return !string.IsNullOrEmpty(token);
    }

    public void GetCompany(string company, UnityAction<JObject> onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        // The final three Get flags here are true, false, true, which differs from the voting and
        // mini-game reads.
        IEnumerator coroutine = Get(ApiUrls.GetOrModifyCompany(company), onSuccess, onFail, noInternetConnection, true, false, true);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// This is a case-sensitive substring match anywhere in the path, not an exact endpoint
    /// comparison.
    /// </summary>
    private bool IsRefundUrl(string url) => url.Contains("admin_overrides");

    private void HandleResult(HTTPRequest httpRequest, UnityAction<JObject> onSuccess, UnityAction onFail, UnityAction<string> onNoInternetConnection)
    {
        // OnHandleResult runs before any classification, for every outcome.
        OnHandleResult(httpRequest);

        // A transport error whose message equals timeoutError is not treated as lost connection and falls
        // through to the server-error and success branches. Any other transport error goes to the
        // connection check, which receives onFail as the action to run after a successful refresh.
        if (httpRequest.State == HTTPRequestStates.Error && httpRequest.Exception.Message != timeoutError)//problem with connection
        {
            CheckInternetConnectionToHandleResult(httpRequest, onNoInternetConnection, onFail);
        }
        else if(IsServerError(httpRequest.Response)) 
        {
            // A server error is routed to the no-connection callback along with the response body,
            // and onFail is not called.
            if (onNoInternetConnection != null)
                onNoInternetConnection(httpRequest.Response.DataAsText);
        } 
        else 
        {
            // Success parses the whole body as a JSON object. A body that is not a JSON object
            // makes JObject.Parse throw here, before onSuccess runs.
            JObject result = JObject.Parse(httpRequest.Response.DataAsText);
            onSuccess(result);
        }
    }

    public void DissolveCommpany(UnityAction onSuccess, UnityAction onFail, UnityAction noInternetConnection)
    {
        // Dissolution is keyed by the player's nick, not by the company name, and goes through the
        // Delete helper.
        IEnumerator coroutine = Delete(ApiUrls.DissolveCompany(Singleton<Player>.Instance.nick),
            onSuccess, onFail, noInternetConnection);

        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Elapsed time is counted by adding the wait step on each pass, not by reading a clock. With
    /// 0.06-second steps, time first exceeds 180 after about 3001 passes, so slow frames stretch
    /// the real wait. The loop ends quietly once the request leaves the Initial, Queued and
    /// Processing states. If the limit is reached, it records one exception and stops polling
    /// without aborting the request.
    /// </summary>
    private IEnumerator CheckIfRequestTakesTooLong(HTTPRequest httpRequest) 
    {
        float time = 0f; // seconds waited so far
        while(httpRequest.State == HTTPRequestStates.Initial || httpRequest.State == HTTPRequestStates.Queued 
            || httpRequest.State == HTTPRequestStates.Processing)
        {  
           if(time > 180f)
            {
                string timeoutMessage = "(Connection timeout).\n", 
                    tokenExpirationMessage = string.Empty, 
                    lastRequest = string.Empty;

                if (httpRequest.Response != null) 
                {
                    // A 401 status adds a token-expired line to the message. Other status codes
                    // add nothing.
                    if(httpRequest.Response.StatusCode == 401)
                        tokenExpirationMessage = "Status code: 401 (Token expired).\n";

                    // The saved playerTokenExpiredInfo entry is read only when a response exists;
                    // otherwise lastRequest stays empty.
                    lastRequest = PlayerPrefs.GetString("playerTokenExpiredInfo");
                }

                var ex = httpRequest.Exception;
                var exceptionMessage = ex != null ? $"{ex.Message}" : "";

                Crashlytics.RecordCustomException("request_takes_to_long", 
                    $"URL: {httpRequest.Uri.AbsoluteUri}.\n" +
                    $"LastAlmostTokenRequest: {lastRequest}.\n" +
                    $"Message: {exceptionMessage}.\n" +
                    $"{timeoutMessage}{tokenExpirationMessage}", string.Empty);
                // The break stops further polling, so each request is reported at most once.
                break;
            }
            time += 0.06f;
            yield return new WaitForSeconds(0.06f);
        }
    } 
}   
