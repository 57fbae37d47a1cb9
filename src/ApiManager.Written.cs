using System;
using System.Collections;
using System.Globalization;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Members that the other parts of ApiManager call and that no part holds, written from their
/// callers in the style of the parts around them.
/// </summary>
public partial class ApiManager : Singleton<ApiManager>
{
	/// <summary>
	/// POSTs the JSON object (Post(string, JObject, ...) in ApiManager.cs); the reply goes through
	/// HandleResult, so the body of a server error reaches onServerError.
	/// </summary>
	private void HttpPostJSON(string url, JObject json, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction<string> onServerError)
	{
		Debug.Log(url);

		var request = new HTTPRequest(new Uri(GetUrl(url)), HTTPMethods.Post, (req, resp) => HandleResult(req, onSuccess, onError, onServerError));
		request.ConnectTimeout = TimeSpan.FromSeconds(retrySeconds);
		request.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		AddAuthHeaderIfNeeded(url, request);
		request.AddHeader(contentTypeHeaderName, contentTypeValue);
		request.RawData = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
		request.Send();
	}

	/// <summary>
	/// The JObject result handler of Get (ApiManager.cs): as HandleResult(request, UA&lt;JObject&gt;, UA,
	/// UA), and with showConnectionPopup the no-internet notice is shown when the connection is
	/// lost, with showExceptionPopup the problem-with-server notice when the server answers with an
	/// error.
	/// </summary>
	private void HandleResult(HTTPRequest request, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError, bool showConnectionPopup, bool showExceptionPopup)
	{
		OnHandleResult(request);

		if (request.State == HTTPRequestStates.Error && request.Exception.Message != timeoutError)
		{
			CheckInternetConnectionToHandleResult(onServerError, () =>
			{
				if (showConnectionPopup)
					Singleton<NoInternetConnection>.Instance.OnNoInternetConnection();

				if (onError != null)
					onError();
			});
			return;
		}

		if (IsServerError(request.Response))
		{
			if (showExceptionPopup)
				Singleton<ProblemWithServer>.Instance.TryToShowPanel();

			if (onServerError != null)
				onServerError();

			return;
		}

		JObject json = JObject.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, false));
		onSuccess(json);
	}

	/// <summary>
	/// The result handler of the JSON requests in ApiManager.JsonRequests: the reply's text on
	/// success, onFailure on a connection or server error.
	/// </summary>
	private void HandleResult(HTTPRequest request, UnityAction onFailure, UnityAction<string> onSuccess, string resource)
	{
		OnHandleResult(request);

		if (request.State != HTTPRequestStates.Finished || IsServerError(request.Response))
		{
			Debug.LogError("Api error. Cannot handle url: " + resource);
			if (onFailure != null)
				onFailure();

			return;
		}

		if (onSuccess != null)
			onSuccess(request.Response.DataAsText);
	}

	/// <summary>
	/// GET whose reply carries nothing the caller reads (AddErrorReport). Made like Get(string,
	/// UA&lt;JArray&gt;, ...) in ApiManager.PlayerRequests, without the waiting panel.
	/// </summary>
	IEnumerator Get(string url, UnityAction successCallback, UnityAction notSuccessCallback,
	                UnityAction serverErrorCallback, bool repeatIfProblem = false)
	{
		HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Get, (req, resp) =>
			HandleResult(req, successCallback, notSuccessCallback, serverErrorCallback));
		request.ConnectTimeout = TimeSpan.FromSeconds(retrySeconds);
		request.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		AddAuthHeaderIfNeeded(url, request);

		if (!repeatIfProblem) {
			request.OnError = (req, err) => OnHandleResult(request);
			request.Send();
			yield return request;
		} else {
			yield return StartCoroutine(request.SendWithRetry());
		}
	}

	/// <summary>
	/// A request of the given type with a JSON body; onFinished gets the request once it has
	/// ended (Post and Delete in ApiManager.CompanyAndSaves).
	/// </summary>
	private IEnumerator Request(string url, string body, RequestType requestType, Action<HTTPRequest> onFinished)
	{
		Debug.Log(url);

		var request = new HTTPRequest(new Uri(GetUrl(url)), (HTTPMethods)Enum.Parse(typeof(HTTPMethods), requestType.ToString()));
		request.ConnectTimeout = TimeSpan.FromSeconds(retrySeconds);
		request.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
		AddAuthHeaderIfNeeded(url, request);
		request.AddHeader(contentTypeHeaderName, contentTypeValue);
		if (!string.IsNullOrEmpty(body))
			request.RawData = Encoding.UTF8.GetBytes(body);
		request.Send();

		yield return request;

		onFinished(request);
	}

	/// <summary>
	/// Adds the bearer token when the player has one; registration and the first requests go
	/// without it.
	/// </summary>
	private void AddAuthHeaderIfNeeded(string url, HTTPRequest request)
	{
		if (HasToken())
			request.AddHeader(authorizationHeaderName, bearerText + XORCipher.Decrypt(token));
	}

	/// <summary>
	/// The panel the player refreshes the connection from is the no-internet notice: a new request
	/// hides it.
	/// </summary>
	private void HideRefreshPanel()
	{
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.NoInternetConnection);
	}

	/// <summary>
	/// Parses a date of the server's reply as UTC.
	/// </summary>
	private DateTime ConvertDateTimeToUTC(string dateTime)
	{
		return DateTime.Parse(dateTime, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
	}
}

/// <summary>
/// Read by the JSON requests of ApiManager.JsonRequests: whether they watch for a request that
/// takes too long.
/// </summary>
public static class Change
{
	public static bool abandondingCall;
}

/// <summary>
/// Values the JSON requests of ApiManager.JsonRequests send: a header prefix and the body of the
/// requests that take no JSON.
/// </summary>
public static class StatusCodes
{
	public static string messageAbbreviationsDeclaredMoreThanOnce = string.Empty;
	public static byte[] boardingsForTheTrip = new byte[0];
}
