/*
 * Two coroutines build and send BestHTTP POST requests with a bearer header built from the
 * decrypted token, a content-type header and a UTF-8 body. Completion is routed through
 * HandleResult to the caller's callbacks, and headers and body are set before Send.
 */
using System;
using System.Collections;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public partial class ApiManager : Singleton<ApiManager>
{
    IEnumerator PostRequestAsync(string loginBody, string apiURL, bool showRequestTimeOutPrompt = false, UnityAction OnSucceed = null, UnityAction OnError = null, UnityAction<string> OnFallback = null)
    {
        // The string is encoded unchanged, with no serialization here.
        byte[] raw = Encoding.UTF8.GetBytes(loginBody);

        var request = new HTTPRequest(new Uri(GetUrl(apiURL)), HTTPMethods.Post, (req, res) => HandleResult(req, OnSucceed, OnError, OnFallback))
        {
            
        };

        // The timeout watcher runs only when the caller asks for it.
        if (showRequestTimeOutPrompt)
        {
            StartCoroutine(CheckIfRequestTakesTooLong(request)); // Show request time out
        }

        request.AddHeader(authorizationHeaderName, $"{bearerText}{XORCipher.Decrypt(token)}");
        request.AddHeader(contentTypeHeaderName, contentTypeValue);
        request.RawData = raw;

        // With the testing flag on, the fully built request waits 10 seconds before sending.
        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10);

        request.Send();
    }

    IEnumerator GetRequestAsync(Newtonsoft.Json.Linq.JObject messageDataObject, string apiURL, UnityAction<Newtonsoft.Json.Linq.JObject> OnSucceed, UnityAction OnError, UnityAction<string> OnFallback = null)
    {

        // The JObject is serialized indented and sent as a POST body.
        string jsonPretty = (messageDataObject).ToString(Newtonsoft.Json.Formatting.Indented);
        byte[] raw = Encoding.UTF8.GetBytes(jsonPretty);
        var request = new HTTPRequest(new Uri(GetUrl(apiURL)), HTTPMethods.Post, (req, res) => HandleResult(req, OnSucceed, OnError, OnFallback));
        
        // Here the timeout watcher always starts, before Send.
        StartCoroutine(CheckIfRequestTakesTooLong(request));

        request.AddHeader(authorizationHeaderName, $"{bearerText}{XORCipher.Decrypt(token)}");
        request.AddHeader(contentTypeHeaderName, contentTypeValue);
        request.RawData = raw;

        if(Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10);

        request.Send();
    }
}
