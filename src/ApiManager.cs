/*
 * Sends authenticated HTTP requests to a game's web API and routes each outcome to caller-supplied
 * callbacks. Public methods build query strings or small JSON bodies and start a coroutine (Get,
 * Put or Post) that rewrites the URL, adds a bearer header from the decrypted token, sends the
 * request and yields until it finishes. A HandleResult overload then sorts the result into a
 * connection error, a server error or success, in that order. Successful GET responses also
 * refresh the shared serverDateTime from time fields in the returned JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using BestHTTP.Forms;
using Fabric.Crashlytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// Contains methods that communicated with API
/// </summary>
public partial class ApiManager : Singleton<ApiManager>
{
	public const bool isApiOn = false;

	private const int retrySeconds = 10;
	private const int timeoutSeconds = 60;

	private const string timeoutError = "Request timeout";
	private const string certificateError = "SSL CA certificate error";

	private const string authorizationHeaderName = "Authorization";
	private const string bearerText = "Bearer ";

	private const string contentTypeHeaderName = "Content-type";
	private const string contentTypeValue = "application/json";

	private string token;

	//set true if testing Stage
	public static bool stage;
	/// <summary>
	/// Stays null until a response carrying a server time field has been parsed, by SetServerTime
	/// or a successful Get.
	/// </summary>
	[HideInInspector] public DateTime? serverDateTime;

	public const bool isRegistrationOn = false;

	public const string NICK_OR_COMPANY_EXISTS_ERROR = "already exists";

	public const float loadingPanelTime = 5f;

	/// <summary>
	/// Detaches the Load and OnRegistered handlers so these events no longer call into this object
	/// while it is disabled.
	/// </summary>
	private void OnDisable()
	{
		EventManager.RemoveListener("saveGameLoadingCompleted", Load);
		EventManager.RemoveListener<string, string>("registered", OnRegistered);
	}

	public void GetCompanyMembers(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
	{
		// The connection popup is requested only when a server-error callback is given.
		StartCoroutine(Get(ApiUrls.GetCompanyMembers(), onSuccess, onError, onServerError, onServerError != null));
	}

	public void GetCompanyPasswordHash(string company, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
	{
		Dictionary<string, string> args = new Dictionary<string, string>();

		// The arguments dictionary is empty, so GetUrlWithArguments returns the URL unchanged.
		StartCoroutine(Get(GetUrlWithArguments(ApiUrls.GetOrSetCompanyPasswordHash(company), args), onSuccess, onError, onServerError, true, true, false));
	}

	public void GetListOfCompanies(string searchField, bool isRandomOrder, UnityAction<JArray> onSuccess, UnityAction onError, UnityAction onServerError)
	{
		Dictionary<string, string> args = new Dictionary<string, string>();
		args.Add("search", searchField);
		// Sends "true" or "false" in lower case rather than the "True" or "False" that
		// bool.ToString gives.
		args.Add("random_order", isRandomOrder.ToString().ToLower());

		StartCoroutine(Get(GetUrlWithArguments(ApiUrls.companies, args), onSuccess, onError, onServerError, true));
	}

	public void GetPlayersBankruptcy(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
	{
		StartCoroutine(Get(ApiUrls.GetOrAddBankruptPlayer(), onSuccess, onError, onServerError, false, false, false));
	}

	public void DeleteVotes(UnityAction onSuccess)
	{
		StartCoroutine(Delete(ApiUrls.GetAddOrDeleteVote(), onSuccess, null, null));
	}

	public void GetCompanyUpgrades(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError, bool showConnectionPopup = true)
	{
		StartCoroutine(Get(ApiUrls.GetOrAddCompanyUpgrade(), onSuccess, onError, onServerError, showConnectionPopup));
	}

	public void GetNumberOfChatMessages(UnityAction<JObject> onSuccess)
	{
		StartCoroutine(Get(ApiUrls.GetNumberOfChatMessages(), onSuccess, null, null, false, false, false));
	}

	public void GetCompanyChatMessages(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
	{
		StartCoroutine(Get(ApiUrls.GetOrAddCompanyChatMessage(), onSuccess, onError, onServerError));
	}

	public void GetTime(UnityAction<JObject> onSuccess, UnityAction onError = null, UnityAction onServerError = null, bool showConnectionPopup = false)
	{
		StartCoroutine(Get(ApiUrls.time, onSuccess, onError, onServerError, false, false, showConnectionPopup));
	}

	public void JoinCompany(string company, string passwordHash, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		var jObj = new JObject();
		jObj.Add(new JProperty("password_hash", passwordHash));

		// The body is compact JSON with one property, e.g. {"password_hash":"abc"}.
		StartCoroutine(Post(ApiUrls.JoinCompany(company), jObj.ToString(Formatting.None), onSuccess, onError, onServerError, true, true));
	}

	public void LeaveCompany(UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		var jObj = new JObject();
		jObj.Add(new JProperty("nick", Player.Instance.nick));

		StartCoroutine(Post(ApiUrls.LeaveCompany(), jObj.ToString(Formatting.None), onSuccess, onError, onServerError, true, true));
	}

	public void KickPlayerOutOfCompany(string kickedPlayerNick, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		var jObj = new JObject();
		jObj.Add(new JProperty("kick", kickedPlayerNick));

		StartCoroutine(Post(ApiUrls.KickPlayerOutOfCompany(), jObj.ToString(Formatting.None), onSuccess, onError, onServerError, true, true));
	}

	public void SetServerTime(UnityAction onComplete)
	{
		// The final true is GetTime's showConnectionPopup argument.
		GetTime(json =>
		{
			if (!string.IsNullOrEmpty(json["server_datetime"].ToString()))
			{
				// The server value is reshaped before parsing: "T" becomes " " and "Z" is dropped,
				// e.g. "2020-01-02T03:04:05Z" becomes "2020-01-02 03:04:05".
				string validJsonString = json["server_datetime"].ToString().Replace("T", " ");
				validJsonString = validJsonString.Replace("Z", "");

				// DateTime.Parse reads the reshaped text using the current culture's rules.
				serverDateTime = DateTime.Parse(validJsonString);
			}

			// onComplete runs on success, error and server error alike, so a caller can continue
			// even when the time could not be fetched.
			if (onComplete != null)
				onComplete();
		},
		() =>
		{
			if (onComplete != null)
				onComplete();
		},
		() =>
		{
			if (onComplete != null)
				onComplete();
		}, true);
	}

	public void SetCompanyDescription(string company, string description, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		var jObj = new JObject();
		jObj.Add(new JProperty("description", description));

		StartCoroutine(Put(ApiUrls.GetOrModifyCompany(company), jObj.ToString(Formatting.None), onSuccess, onError, onServerError));
	}

	public void AddVote(string vote, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		var jObj = new JObject();
		jObj.Add(new JProperty("vote", vote));

		StartCoroutine(Post(ApiUrls.GetAddOrDeleteVote(), jObj.ToString(Formatting.None), onSuccess, onError, onServerError, true, true));
	}

	private IEnumerator Get(string url, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError, bool showConnectionPopup = true, bool showExceptionPopup = false, bool useFakeDate = false)
	{
		HideRefreshPanel();
		Debug.Log(url);

		url = GetUrl(url);

		// Every GET waits up to timeoutSeconds (60) to connect and carries the bearer token, which
		// is kept encrypted in the token field and decrypted only here.
		var request = new HTTPRequest(new Uri(url), HTTPMethods.Get);
		request.ConnectTimeout = TimeSpan.FromSeconds(timeoutSeconds);
		request.AddHeader(authorizationHeaderName, bearerText + XORCipher.Decrypt(token));
		request.OnStreamingData += (streamingRequest, dataFragment, dataLength) =>
		{
			string text = Encoding.UTF8.GetString(dataFragment);
			return true;
		};
		request.AddHeader("If-Modified-Since", DateTime.UtcNow.ToString());
		request.Send();
		yield return request;

		HideRefreshPanel();
		// The success lambda calls the caller's callback first and updates serverDateTime
		// afterwards, so that callback still sees the previous server time.
		HandleResult(request,
			json =>
			{
				onSuccess(json);

				// With useFakeDate set, the server time is taken only from refund URLs. Otherwise
				// serverTime is preferred over serverDateTime.
				if (useFakeDate)
				{
					if (IsRefundUrl(url))
						serverDateTime = ConvertDateTimeToUTC(json[GeneralJSON.serverTime].ToString());
				}
				else
				{
					// This is a substring test on the whole serialized JSON, not a check for a
					// top-level key.
					if (json.ToString().Contains(GeneralJSON.serverTime))
						serverDateTime = ConvertDateTimeToUTC(json[GeneralJSON.serverTime].ToString());
					else if (json.ToString().Contains(GeneralJSON.serverDateTime))
						serverDateTime = ConvertDateTimeToUTC(json[GeneralJSON.serverDateTime].ToString());
				}
			},

			onError, onServerError, showConnectionPopup, showExceptionPopup);
	}

	private string GetUrl(string url)
	{
		// While the "isb_Game" scene is active and Testing.Instance.serverError is set, the URL is
		// broken on purpose. For example, "base/x?a=1" becomes "base/x/a=1/invalid".
		if (SceneManager.GetActiveScene().name == "isb_Game" && Testing.Instance.serverError)
		{
			url = url + "/invalid";
			url = url.Replace("?", "/");
		}

		// Switches the host to staging by textual replacement, so only URLs containing
		// _BASE_API_URL are affected.
		if (stage)
			url = url.Replace(ApiUrls._BASE_API_URL, ApiUrls._STAGE_API_URL);

		return url;
	}

	/// <summary>
	/// Turns an empty response body into "[]" or "{}" so the JSON parsers that follow never receive
	/// empty text.
	/// </summary>
	private string UpdateRequestDownloadHandlerText(string downloadHandlerText, HTTPRequest request, bool isJArray)
	{
		if (string.IsNullOrEmpty(downloadHandlerText))
		{
			if (!IsRefundUrl(request.Uri.AbsolutePath))
			{
				string headers = request.DumpHeaders();
				// Any occurrence of the token field's value in the header dump is replaced with
				// "***" before it is recorded.
				if (!string.IsNullOrEmpty(token) && headers != null)
					headers = headers.Replace(token, "***");

				string message = "url=" + request.Uri.AbsolutePath + "\nresponse code=" + ((request.Response != null) ? request.Response.StatusCode.ToString() : " ") + "\nresponse headers=" + JsonConvert.SerializeObject(headers);
				if (request.Exception != null)
				{
					message = message + "\nerror=" + request.Exception.Message;
				}
				// Empty replies from non-refund URLs are reported to Crashlytics with the path,
				// status code, headers and any exception message.
				Crashlytics.RecordCustomException("Nothing returned from API", message, string.Empty);
			}

			return (isJArray) ? "[]" : "{}";
		}

		return downloadHandlerText;
	}

	private void HandleResult(HTTPRequest request,
		UnityAction<JArray> onSuccess,
		UnityAction onError, UnityAction onServerError)
	{
		// OnHandleResult runs before any classification, whatever the outcome.
		OnHandleResult(request);

		// Only a transport error whose message is not the timeout text goes to the connection
		// check. A timed-out request falls through to IsServerError instead.
		if (request.State == HTTPRequestStates.Error && request.Exception.Message != timeoutError)
		{
			CheckInternetConnectionToHandleResult(onServerError, onError);

			return;
		}

		if (IsServerError(request.Response))
		{
			if (onServerError != null)
				onServerError();

			return;
		}

		// An empty body parses as an empty array here. onSuccess is called without a null check,
		// so callers must supply it.
		JArray json = JArray.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, true));
		onSuccess(json);
	}

	private IEnumerator Post(string url, JObject json, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction<string> onServerError)
	{
		// The request is handed to HttpPostJSON at once, and the coroutine then yields for only
		// one frame.
		HttpPostJSON(url, json, onSuccess, onError, onServerError);
		yield return null;
	}

	private void HandleResult(HTTPRequest request, UnityAction onSuccess, UnityAction onError, UnityAction<string> onServerError)
	{
		OnHandleResult(request);

		if (request.State == HTTPRequestStates.Error && request.Exception.Message != timeoutError)
		{
			// This overload passes the request itself to the connection check because its
			// server-error callback takes the response text.
			CheckInternetConnectionToHandleResult(request, onServerError, onError);
			return;
		}

		if (IsServerError(request.Response))
		{
			if (onServerError != null)
				onServerError(request.Response.DataAsText);

			return;
		}

		onSuccess();
	}

	private void HandleResult(HTTPRequest request, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
	{
		OnHandleResult(request);

		if (request.State == HTTPRequestStates.Error && request.Exception.Message != timeoutError)
		{
			CheckInternetConnectionToHandleResult(onServerError, onError);
			return;
		}

		if (IsServerError(request.Response))
		{
			if (onServerError != null)
				onServerError();

			return;
		}

		// Unlike the other overloads, a null success callback is allowed here.
		if (onSuccess != null)
			onSuccess();
	}

	/// <summary>
	/// Mirrors Get but sends the JSON string as a UTF-8 body with a JSON content type and adds no
	/// If-Modified-Since header.
	/// </summary>
	private IEnumerator Put(string url, string json, UnityAction onSuccess, UnityAction onError, UnityAction onServerError, bool showConnectionPopup = true)
	{
		HideRefreshPanel();
		Debug.Log(url);
		Debug.Log(json);

		url = GetUrl(url);
		var request = new HTTPRequest(new Uri(url), HTTPMethods.Put);
		request.ConnectTimeout = TimeSpan.FromSeconds(timeoutSeconds);

		request.AddHeader(contentTypeHeaderName, contentTypeValue);
		request.AddHeader(authorizationHeaderName, bearerText + XORCipher.Decrypt(token));
		request.RawData = Encoding.UTF8.GetBytes(json);
		request.Send();

		yield return request;
		HideRefreshPanel();

		HandleResult(request, onSuccess, onError, onServerError);
	}

	/// <summary>
	/// Appends each argument as key=value, with "?" before the first and "&amp;" before each one
	/// after it. Values are URL-escaped, but keys are not. For example, search=abc and
	/// random_order=true give url?search=abc&amp;random_order=true. A null or empty dictionary
	/// leaves the URL unchanged.
	/// </summary>
	public string GetUrlWithArguments(string url, Dictionary<string, string> arguments)
	{
		int counter = 0;
		StringBuilder urlWithArguments = new StringBuilder(url);

		if (arguments != null && arguments.Count > 0)
		{
			foreach (KeyValuePair<string, string> argument in arguments)
			{
				counter++;
				urlWithArguments.Append(counter == 1 ? "?" : "&");
				urlWithArguments.Append(argument.Key + "=" + WWW.EscapeURL(argument.Value, System.Text.Encoding.UTF8));
			}//end foreach
		}//end if
		return urlWithArguments.ToString();
	}

	public bool HasToken()
	{
		// Reports whether the token field holds anything. It does not check whether the token is
		// still accepted by the server.
		return !string.IsNullOrEmpty(token);
	}
}
