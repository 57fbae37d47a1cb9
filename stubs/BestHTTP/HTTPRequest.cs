// Stands in for BestHTTP's request core (the paid Asset Store plug-in, not in the tree and on no
// registry): HTTPRequest, HTTPMethods, HTTPRequestStates, OnRequestFinishedDelegate.
// It makes real HTTP requests with System.Net.Http. The addresses written in the game stay as they
// are: every request goes to the game server's stand-in on this machine, whose base address comes
// from the GAME_SERVER_URL environment variable (default http://127.0.0.1:5080); only the path and
// query of the request's Uri are kept. As in BestHTTP, the result is handed over on the frame loop:
// finished requests are queued by the network thread and delivered (state, response, callback) by
// a per-frame hook (UnityEngine.Engine.FrameHooks), never on a thread-pool thread. Since the frame
// loop runs frames without sleeping, that hook first waits (real time, at most
// GAME_HTTP_WAIT_MS, default 10000 ms) for the requests in flight, so a request sent in a frame is
// delivered in that frame's hook when the local server answers: game time does not run past it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods : byte { Get, Head, Post, Put, Delete, Patch, Merge, Options }

    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>An HTTP request. While it is in flight it is an IEnumerator whose MoveNext is true,
    /// so a coroutine that yields it waits for it.</summary>
    public class HTTPRequest : IEnumerator
    {
        public const string ServerUrlVariable = "GAME_SERVER_URL";
        public const string DefaultServerUrl = "http://127.0.0.1:5080";

        /// <summary>CR LF, used by the forms.</summary>
        public static readonly byte[] EOL = { 13, 10 };

        public Uri Uri { get; set; }
        public HTTPMethods MethodType { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public Action<HTTPRequest, Exception> OnError;
        public Func<HTTPRequest, byte[], int, bool> OnStreamingData;
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public HTTPRequestStates State { get; internal set; } = HTTPRequestStates.Initial;
        public Exception Exception { get; internal set; }
        public HTTPResponse Response { get; internal set; }
        public object Tag { get; set; }

        private readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private CancellationTokenSource abort;

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null) { }
        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }
        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public void AddHeader(string name, string value)
        {
            if (!headers.TryGetValue(name, out var values))
                headers[name] = values = new List<string>();
            values.Add(value);
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = new List<string> { value };
        }

        public List<string> GetHeaderValues(string name) => headers.TryGetValue(name, out var values) ? values : null;

        public string DumpHeaders()
        {
            var sb = new StringBuilder();
            foreach (var header in headers)
                foreach (var value in header.Value)
                    sb.Append(header.Key).Append(": ").Append(value).Append("\r\n");
            return sb.ToString();
        }

        public bool IsInFlight => State == HTTPRequestStates.Queued || State == HTTPRequestStates.Processing;

        /// <summary>Starts the request; its end is delivered on the frame loop.</summary>
        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            Exception = null;
            Response = null;
            abort = new CancellationTokenSource();
            HttpRequestMessage message;
            try
            {
                message = BuildMessage();
            }
            catch (Exception e)
            {
                Finished.Enqueue(new Outcome(this, HTTPRequestStates.Error, null, e));
                return this;
            }
            State = HTTPRequestStates.Processing;
            lock (FlightGate)
                inFlight++;
            Task.Run(() => Run(message, abort.Token));
            return this;
        }

        /// <summary>Sends the request and, while it ends in a transport error, sends it again, up to
        /// three times in all. The callback (and OnError) run once, for the last try.</summary>
        public IEnumerator SendWithRetry()
        {
            const int tries = 3;
            for (int attempt = 1; ; attempt++)
            {
                holdOutcome = attempt < tries;
                Send();
                while (IsInFlight)
                    yield return null;
                if (heldOutcome == null)
                    yield break; // the last try, already delivered
                var outcome = heldOutcome;
                heldOutcome = null;
                if (outcome.State != HTTPRequestStates.Error)
                {
                    Deliver(outcome);
                    yield break;
                }
            }
        }

        public void Abort()
        {
            if (!IsInFlight)
                return;
            abort?.Cancel();
        }

        // IEnumerator: true while the request is in flight.
        public object Current => null;
        public bool MoveNext() => IsInFlight || heldOutcome != null;
        public void Reset() { }

        // ----- transport -----

        private bool holdOutcome;    // SendWithRetry decides what to do with this try's end
        private Outcome heldOutcome;

        private sealed class Outcome
        {
            public readonly HTTPRequest Request;
            public readonly HTTPRequestStates State;
            public readonly HTTPResponse Response;
            public readonly Exception Exception;
            public Outcome(HTTPRequest request, HTTPRequestStates state, HTTPResponse response, Exception exception)
            {
                Request = request; State = state; Response = response; Exception = exception;
            }
        }

        private static readonly ConcurrentQueue<Outcome> Finished = new ConcurrentQueue<Outcome>();
        private static readonly object FlightGate = new object();
        private static int inFlight;

        static HTTPRequest()
        {
            UnityEngine.Engine.FrameHooks += DeliverFinished;
        }

        private static void Landed(Outcome outcome)
        {
            lock (FlightGate)
            {
                Finished.Enqueue(outcome);
                inFlight--;
                Monitor.PulseAll(FlightGate);
            }
        }

        private static int WaitMilliseconds =>
            int.TryParse(Environment.GetEnvironmentVariable("GAME_HTTP_WAIT_MS"), out int ms) ? ms : 10000;
        private static readonly ConcurrentDictionary<TimeSpan, HttpClient> Clients = new ConcurrentDictionary<TimeSpan, HttpClient>();

        /// <summary>The base address of the game server's stand-in.</summary>
        public static string ServerUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable(ServerUrlVariable);
                return string.IsNullOrEmpty(url) ? DefaultServerUrl : url;
            }
        }

        /// <summary>The address the request really goes to: the stand-in server with the path and
        /// query of the request's Uri.</summary>
        public Uri TargetUri => new Uri(ServerUrl.TrimEnd('/') + Uri.PathAndQuery);

        private HttpRequestMessage BuildMessage()
        {
            var method = MethodType switch
            {
                HTTPMethods.Get => HttpMethod.Get,
                HTTPMethods.Head => HttpMethod.Head,
                HTTPMethods.Post => HttpMethod.Post,
                HTTPMethods.Put => HttpMethod.Put,
                HTTPMethods.Delete => HttpMethod.Delete,
                HTTPMethods.Patch => HttpMethod.Patch,
                HTTPMethods.Options => HttpMethod.Options,
                _ => new HttpMethod(MethodType.ToString().ToUpperInvariant()),
            };
            var message = new HttpRequestMessage(method, TargetUri);
            if (RawData != null)
                message.Content = new ByteArrayContent(RawData);
            foreach (var header in headers)
            {
                if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                {
                    if (message.Content == null)
                        message.Content = new ByteArrayContent(Array.Empty<byte>());
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                else
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            return message;
        }

        private async Task Run(HttpRequestMessage message, CancellationToken aborted)
        {
            Outcome outcome;
            var client = Clients.GetOrAdd(ConnectTimeout, t => new HttpClient(new SocketsHttpHandler { ConnectTimeout = t, UseCookies = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan });
            using var timeout = CancellationTokenSource.CreateLinkedTokenSource(aborted);
            timeout.CancelAfter(Timeout);
            try
            {
                using var reply = await client.SendAsync(message, timeout.Token).ConfigureAwait(false);
                byte[] data = await reply.Content.ReadAsByteArrayAsync(timeout.Token).ConfigureAwait(false);
                var response = new HTTPResponse((int)reply.StatusCode, reply.ReasonPhrase, data);
                foreach (var h in reply.Headers)
                    response.Headers[h.Key] = new List<string>(h.Value);
                foreach (var h in reply.Content.Headers)
                    response.Headers[h.Key] = new List<string>(h.Value);
                outcome = new Outcome(this, HTTPRequestStates.Finished, response, null);
            }
            catch (OperationCanceledException) when (aborted.IsCancellationRequested)
            {
                outcome = new Outcome(this, HTTPRequestStates.Aborted, null, null);
            }
            catch (OperationCanceledException)
            {
                outcome = new Outcome(this, HTTPRequestStates.TimedOut, null, null);
            }
            catch (HttpRequestException e) when (e.InnerException is TimeoutException || e.InnerException is OperationCanceledException)
            {
                outcome = new Outcome(this, HTTPRequestStates.ConnectionTimedOut, null, null);
            }
            catch (Exception e)
            {
                outcome = new Outcome(this, HTTPRequestStates.Error, null, e);
            }
            finally
            {
                message.Dispose();
            }
            Landed(outcome);
        }

        /// <summary>Delivers the requests that ended since the last call: sets their state and
        /// response and runs their callbacks. Called once a frame by the frame loop.</summary>
        public static void DeliverFinished()
        {
            lock (FlightGate)
            {
                var waited = System.Diagnostics.Stopwatch.StartNew();
                while (inFlight > 0 && waited.ElapsedMilliseconds < WaitMilliseconds)
                    Monitor.Wait(FlightGate, Math.Max(1, WaitMilliseconds - (int)waited.ElapsedMilliseconds));
            }
            while (Finished.TryDequeue(out var outcome))
            {
                var request = outcome.Request;
                if (request.holdOutcome)
                {
                    request.holdOutcome = false;
                    request.heldOutcome = outcome;
                    request.State = outcome.State;
                    request.Exception = outcome.Exception;
                    request.Response = outcome.Response;
                    continue;
                }
                request.Deliver(outcome);
            }
        }

        private void Deliver(Outcome outcome)
        {
            State = outcome.State;
            Exception = outcome.Exception;
            Response = outcome.Response;
            if (Response != null && OnStreamingData != null && Response.Data.Length > 0)
                OnStreamingData(this, Response.Data, Response.Data.Length);
            // As in the plug-in, an exception in the game's callback is logged, not thrown into the player loop.
            try
            {
                if (State == HTTPRequestStates.Error && OnError != null)
                    OnError(this, Exception);
                Callback?.Invoke(this, Response);
            }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }
    }
}
