/*
 * Posts the given string as UTF-8 bytes to the vault's URL, optionally with a bearer header and a
 * slow-request watchdog, and HandleResult turns the response into the saved, expired or failed
 * callback.
 */
using System.Collections;
using System.Text;
using BestHTTP;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
	public IEnumerator SaveVaultEncrypted(string stringToEncrypt, string vault, UnityAction vaultSaved, UnityAction vaultSaveFailed, UnityAction authorizationExpired, bool checkIfTakesTooLong, bool useApiKey)
	{
		byte[] rawBody = Encoding.UTF8.GetBytes(stringToEncrypt);
		HTTPRequest httpRequest = new HTTPRequest(new System.Uri(GetUrl(vault)), HTTPMethods.Post, delegate (HTTPRequest request, HTTPResponse response)
		{
			HandleResult(request, vaultSaved, authorizationExpired, vaultSaveFailed);
		});
		if (checkIfTakesTooLong)
			StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		if (useApiKey)
			httpRequest.AddHeader(authorizationHeaderName, bearerText + XORCipher.Decrypt(token));
		httpRequest.AddHeader(contentTypeHeaderName, contentTypeValue);
		httpRequest.RawData = rawBody;
		// Nothing is sent until this enumerator is run as a coroutine; the testing flag first adds
		// a ten-second wait.
		if (Testing.isDelayForApiOn)
			yield return new WaitForSeconds(10f);
		httpRequest.Send();
	}
}
