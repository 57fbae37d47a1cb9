/*
 * Sends player, company and mini-game requests to the game server through BestHTTP and passes the
 * outcome back through callbacks. Each public method builds a compact JSON body or query
 * parameters, picks a URL from ApiUrls and usually starts the coroutine returned by a Get, Post or
 * Put helper. The helpers shown here show a waiting panel, set timeouts, add the auth header and
 * hand the request to CacheManager. They then either send once or wait on SendWithRetry.
 * Completion goes through HandleResult, which chooses among a connectivity check, the server-error
 * callback and parsing the body for the success callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using DG.Tweening;
using Fabric.Crashlytics;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public partial class ApiManager : Singleton<ApiManager> {

	/// <summary>
	/// Both listeners are keyed by event-name strings, and the second one expects two string
	/// arguments.
	/// </summary>
	void OnEnable () {
		EventManager.AddListener("saveGameLoadingCompleted", Load);
		EventManager.AddListener<string, string>("registered", OnRegistered);
	}

	/// <summary>
	/// Keeps the token in the token field and also writes it to SaveGame under the key authToken.
	/// </summary>
	public void SetAuthToken (string authToken) {
		this.token = authToken;
		SaveGame.SaveString("authToken", token, false);
	}

	public void GetVotes (UnityAction<JObject> successCallback,
	                      UnityAction notSuccessCallback, UnityAction serverErrorCallback) {
		var enumerator = Get(ApiUrls.GetAddOrDeleteVote(), successCallback, notSuccessCallback,
		                     serverErrorCallback, false, true, false);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// migration is sent as the integer 1 or 0 rather than a JSON boolean, so Register("abc", true,
	/// ...) posts nick "abc" with migration 1.
	/// </summary>
	public void Register (string nick, bool migration, UnityAction<JObject> successCallback,
	                      UnityAction notSuccessCallback, UnityAction<string> serverErrorCallback = null) {
		JObject json = new JObject();
		json.Add(new JProperty("nick", nick));
		json.Add(new JProperty("migration", migration ? 1 : 0));

		var enumerator = Post(ApiUrls.register, json, successCallback, notSuccessCallback,
		                      serverErrorCallback);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// Only a success callback is supplied, and null is passed for both failure callbacks.
	/// </summary>
	public void GetPlayersCompany (string nick, UnityAction<JObject> successCallback) {
		var enumerator = Get(ApiUrls.GetOrSetPlayerData(nick), successCallback, null,
		                     null, false, true, false);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// Unlike its neighbours, this returns the enumerator without starting it, so the caller must
	/// run it with StartCoroutine. The player's nick and the build version are added to the query
	/// string beside the error location and description.
	/// </summary>
	public IEnumerator AddErrorReport (string errorLocation, string errorDiscription, UnityAction successCallback,
	                                   UnityAction notSuccessCallback, UnityAction serverErrorCallback,
	                                   bool repeatIfProblem = true) {
		QueryStringParameters dict = new QueryStringParameters();
		dict.Add(Constants.ApiKeys.name, Singleton<Player>.Instance.nick);
		dict.Add(Constants.ApiKeys.location, errorLocation);
		dict.Add(Constants.ApiKeys.description, errorDiscription);
		dict.Add(Constants.ApiKeys.version, Constants.BuildVersion);

		return Get(ApiUrls.GetAddError(dict), successCallback, notSuccessCallback, serverErrorCallback,
		           repeatIfProblem);
	}

	/// <summary>
	/// The body is the compact JSON string holding the nick, and repeatIfProblem is false, so the
	/// request is sent once with no retry while the waiting panel still shows.
	/// </summary>
	public void AddPlayerBankruptcy (UnityAction successCallback, UnityAction notSuccessCallback,
	                                 UnityAction serverErrorCallback) {
		JObject json = new JObject();
		json.Add(new JProperty("nick", Singleton<Player>.Instance.nick));
		var enumerator = Post(ApiUrls.GetOrAddBankruptPlayer(), json.ToString(Newtonsoft.Json.Formatting.None),
		                      successCallback, notSuccessCallback, serverErrorCallback, false, true);
		StartCoroutine(enumerator);
	}

	public void GetCompanyDetails (string nick, UnityAction<JObject> successCallback, UnityAction notSuccessCallback,
	                               UnityAction serverErrorCallback) {
		var enumerator = Get(ApiUrls.GetOrModifyCompany(nick), successCallback, notSuccessCallback, serverErrorCallback,
		                     true, false, false);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// A request reaches exactly one of three outcomes, and OnHandleResult always runs first.
	/// </summary>
	void HandleResult (HTTPRequest request, UnityAction<JObject> successCallback, UnityAction notSuccessCallback,
	                   UnityAction serverErrorCallback) {
		OnHandleResult(request);
		// A transport error whose message equals timeoutError is not treated as a connectivity problem; it
		// falls through to the status check, where a null response counts as a server error.
		if (request.State == HTTPRequestStates.Error && request.Exception.Message != timeoutError) {
			// This overload treats its first callback as the online outcome, so
			// serverErrorCallback runs when the device is online and notSuccessCallback runs when
			// it is offline.
			CheckInternetConnectionToHandleResult(serverErrorCallback, notSuccessCallback);
		} else if (IsServerError(request.Response)) {
			if (serverErrorCallback != null) serverErrorCallback();
		} else {
			// The body passes through UpdateRequestDownloadHandlerText before parsing.
			// JObject.Parse throws if the text is not a JSON object, and successCallback is
			// invoked without a null check, so it must be supplied.
			string stringText = UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, false);
			JObject data = JObject.Parse(stringText);
			successCallback(data);
		}
	}

	/// <summary>
	/// For example, 200 and 204 count as success, 301 and 500 count as server errors, and no
	/// response at all is also a server error.
	/// </summary>
	bool IsServerError (HTTPResponse response) {
		return response == null || (response.StatusCode < 200 || response.StatusCode >= 300);
	}

	void OnHandleResult (HTTPRequest request) {
		// The panel is hidden by the request's path only in the isb_Game scene. For sends without
		// retry, this method also runs from OnError.
		if (SceneManager.GetActiveScene().name == "isb_Game")
			Singleton<Loading>.Instance.TryToHideWaitingForServerResponsePanel(request.Uri.AbsolutePath);

		// An exception whose message equals certificateError raises the wrong-date flag and is recorded with the
		// path and status code; a blank stands in for the code when there is no response.
		if (request.Exception != null && request.Exception.Message.Equals(certificateError)) {
			ProblemWithServer.showWrongDateInformation = true;
			Crashlytics.RecordCustomException(request.Exception.Message,
			                                  "url=" + request.Uri.AbsolutePath + "\nresponse code=" +
			                                  (request.Response != null ? request.Response.StatusCode.ToString() : " "),
			                                  string.Empty);
		}
	}

	/// <summary>
	/// The waiting panel is keyed by url, and the completion callback hides it by the same variable
	/// when showLoading is set.
	/// </summary>
	private IEnumerator Post (string url, string postValue, UnityAction successCallback, UnityAction notSuccessCallback,
	                          UnityAction serverErrorCallback, bool repeatIfProblem = true, bool showLoading = true) {
		if (showLoading)
			Singleton<Loading>.Instance.ShowWaitingForServerResponsePanel(url);

		HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, resp) => {
			                                      if (showLoading)
				                                      Singleton<Loading>.Instance
				                                                        .TryToHideWaitingForServerResponsePanel(url);
			                                      HandleResult(req, successCallback, notSuccessCallback,
			                                                   serverErrorCallback);
		                                      });

		// ConnectTimeout limits the time spent connecting, while Timeout limits the whole request.
		request.ConnectTimeout = TimeSpan.FromSeconds(retrySeconds);
		request.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		AddAuthHeaderIfNeeded(url, request);
		request.AddHeader(contentTypeHeaderName, contentTypeValue);
		request.RawData = Encoding.UTF8.GetBytes(postValue);

		// url is passed by ref, so CacheManager can replace it. The completion lambda captures the
		// variable itself and reads whatever value url holds when the lambda runs.
		CacheManager.AddResultCallIntoCache(ref url, postValue, request);

		// Without retry, the request is sent once and this coroutine ends at once. With retry, the
		// coroutine waits until SendWithRetry finishes.
		if (!repeatIfProblem) {
			request.OnError = (req, err) => OnHandleResult(request);
			request.Send();
		} else {
			yield return StartCoroutine(request.SendWithRetry());
		}
	}

	/// <summary>
	/// The countries response is handled as a JSON array, and the request is sent without retry.
	/// </summary>
	public void GetCountries (UnityAction<JArray> successCallback, UnityAction notSuccessCallback,
	                          UnityAction serverErrorCallback) {
		var enumerator = Get(ApiUrls.countries, successCallback, notSuccessCallback,
		                     serverErrorCallback,false);
		StartCoroutine(enumerator);
	}

	public void GetRefund (UnityAction<JObject> successCallback) {
		// When offline, the method returns at once and no callback is ever called.
		if (!Singleton<NoInternetConnection>.Instance.isOnline)
			return;
		var enumerator = Get(ApiUrls.GetRefund(), successCallback, null,
		                     null, false, true, false);
		StartCoroutine(enumerator);
	}

	public void SaveDetectionOfCheating (UnityAction successCallback, UnityAction notSuccessCallback) {
		JObject json = new JObject();
		json.Add(new JProperty("is_cheater", true));
		// notSuccessCallback fills both the failure slot and the server-error slot, so the caller
		// gets one outcome for either case, and the request is sent without retry.
		var enumerator = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
		                     json.ToString(Newtonsoft.Json.Formatting.None),
		                     successCallback,
		                     notSuccessCallback, notSuccessCallback, false);
		StartCoroutine(enumerator);
	}

	public void GetMiniGameResults (bool all, UnityAction<JObject> successCallback, UnityAction notSuccessCallback,
	                                UnityAction serverErrorCallback) {
		var enumerator = Get(ApiUrls.GetMiniGameResults(Singleton<Player>.Instance.company, all), successCallback,
		                     notSuccessCallback, serverErrorCallback, true, false, false);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// This overload hands the server's response text to serverErrorCallback when the device is
	/// online.
	/// </summary>
	void CheckInternetConnectionToHandleResult (HTTPRequest request, UnityAction<string> serverErrorCallback,
	                                            UnityAction notSuccessCallback) {
		try {
			// The lambda reads request.Response, which is null after a transport error, so a null
			// response gives the callback an empty string.
			InternetConnectionChecker.CheckConnection((isOnline) => {
				if (isOnline) {
					if (serverErrorCallback != null) serverErrorCallback(request.Response == null ? "" : request.Response.DataAsText);
				} else {
					if (notSuccessCallback != null) notSuccessCallback();
				}
			});
		} catch {
			// If starting the check throws, the URL is recorded to Crashlytics and a
			// CheckInternetConnection problem is reported instead of calling either callback.
			Crashlytics.RecordCustomException(nameof(CheckInternetConnectionToHandleResult),
			                                  request.Uri.ToString(), string.Empty);
			Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.CheckInternetConnection);
		}
	}

	public void SavePlayersCompanyAndRank (string nick, string company, string rank, UnityAction successCallback,
	                                       UnityAction notSuccessCallback, UnityAction serverErrorCallback) {
		// Only rank goes into the PUT body, which is sent to the player-data URL built from nick,
		// with retry.
		JObject json = new JObject();
		json.Add(new JProperty("rank", rank));
		var enumerator = Put(ApiUrls.GetOrSetPlayerData(nick), json.ToString(Newtonsoft.Json.Formatting.None),
		                     successCallback, notSuccessCallback, serverErrorCallback, true);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// The connectivity check picks between the two callbacks, and either one may be null.
	/// </summary>
	void CheckInternetConnectionToHandleResult (UnityAction successCallback, UnityAction notSuccessCallback) {
		try {
			InternetConnectionChecker.CheckConnection((isOnline) => {
				if (isOnline) {
					if (successCallback != null) successCallback();
				} else {
					if (notSuccessCallback != null) notSuccessCallback();
				}
			});
		} catch (Exception exception) {
			// Any exception is logged with its message and stack trace, and no callback runs.
			Crashlytics.RecordCustomException(exception.Message,
			                                  "ApiManager - CheckInternetConnectionToHandleResult - NullReferenceException",
			                                  exception.StackTrace);
		}
	}

	public void SetMiniGameResult (int score, UnityAction successCallback, UnityAction notSuccessCallback,
	                               UnityAction serverErrorCallback) {
		// For example, a score of 42 posts the body with score 42 to the results URL for the
		// player's company, with retry and the waiting panel.
		JObject json = new JObject();
		json.Add(new JProperty("score", score));
		var enumerator = Post(ApiUrls.SetMiniGameResults(Singleton<Player>.Instance.company),
		                      json.ToString(Newtonsoft.Json.Formatting.None),
		                      successCallback,
		                      notSuccessCallback, serverErrorCallback, true, true);
		StartCoroutine(enumerator);
	}

	public void SavePlayersPrestige () {
		// Fire-and-forget: it is skipped when offline, passes no callbacks and sends without
		// retry.
		if (!Singleton<NoInternetConnection>.Instance.isOnline)
			return;
		JObject json = new JObject();
		json.Add(new JProperty("prestige", Singleton<Player>.Instance.prestige));
		var enumerator = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
		                     json.ToString(Newtonsoft.Json.Formatting.None), null, null,
		                     null, false);
		StartCoroutine(enumerator);
	}

	IEnumerator Get (string url, UnityAction<JArray> successCallback, UnityAction notSuccessCallback,
	                 UnityAction serverErrorCallback, bool repeatIfProblem = false) {

		// The panel is shown for every URL except the time endpoint, but the completion callback
		// tries to hide it for every URL.
		if(url != ApiUrls.time)
			Singleton<Loading>.Instance.ShowWaitingForServerResponsePanel(url);

		HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Get, (req, resp) => {
			                                      Singleton<Loading>.Instance.TryToHideWaitingForServerResponsePanel(url);
			                                      HandleResult(req, successCallback, notSuccessCallback,
			                                                   serverErrorCallback);
		                                      });
		request.ConnectTimeout = TimeSpan.FromSeconds(retrySeconds);
		request.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		AddAuthHeaderIfNeeded(url, request);

		// A GET has no body, so null is passed, and as in Post, url may be rewritten by ref here.
		CacheManager.AddResultCallIntoCache(ref url, null, request);

		// When repeatIfProblem is left at its default of false, the request is sent once.
		if (!repeatIfProblem) {
			request.OnError = (req, err) => OnHandleResult(request);
			request.Send();
		} else {
			yield return StartCoroutine(request.SendWithRetry());
		}
	}

	public void SetCompanyPasswordHash (string passwordHash, UnityAction successCallback, UnityAction notSuccessCallback,
	                                    UnityAction serverErrorCallback) {
		JObject json = new JObject();
		json.Add(new JProperty("password_hash", passwordHash));
		// The hash is sent with PUT to the company's password-hash URL, with retry.
		var enumerator = Put(ApiUrls.GetOrSetCompanyPasswordHash(Singleton<Player>.Instance.company),
		                     json.ToString(Newtonsoft.Json.Formatting.None),
		                     successCallback,
		                     notSuccessCallback, serverErrorCallback, true);
		StartCoroutine(enumerator);
	}

	public void SavePlayersFans () {
		// This follows the same offline skip and fire-and-forget PUT as SavePlayersPrestige, but
		// sends the player's fans.
		if (!Singleton<NoInternetConnection>.Instance.isOnline)
			return;
		JObject json = new JObject();
		json.Add(new JProperty("fans", Singleton<Player>.Instance.fans));
		var enumerator = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick),
		                     json.ToString(Newtonsoft.Json.Formatting.None), null, null,
		                     null, false);
		StartCoroutine(enumerator);
	}

	/// <summary>
	/// The protected constructor stops code outside the class hierarchy from creating an ApiManager
	/// with new.
	/// </summary>
	protected ApiManager () { }
}
