// Stand-in for Unity's device services: Input (keys, touches and mouse: nothing is pressed
// unless the host sets it), Ping (the game's online check: it answers only when a TCP connection
// to the game server's address, GAME_SERVER_URL on this machine, succeeds; the address the code
// names is never contacted), SystemInfo (this machine), JsonUtility (through
// Newtonsoft.Json), WWW (file:// URLs read from disk; no other address is reached) and the
// namespaces UnityEngine.SocialPlatforms (a local user who signs in), UnityEngine.Serialization
// and UnityEngine.Networking.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

    }

    /// <summary>
    /// The player's input as the host reports it: no key, touch or mouse button is down unless the
    /// host sets it (SetKey, touches, mousePosition).
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();
        private static Touch[] touchList = Array.Empty<Touch>();

        /// <summary>Host: presses or releases a key; GetKeyDown/GetKeyUp answer in the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed == held.Contains(key)) return;
            if (pressed)
            {
                held.Add(key);
                downFrame[key] = Time.frameCount;
            }
            else
            {
                held.Remove(key);
                upFrame[key] = Time.frameCount;
            }
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int f) && f == Time.frameCount;

        public static bool GetKeyUp(KeyCode key) => upFrame.TryGetValue(key, out int f) && f == Time.frameCount;

        public static Vector3 mousePosition { get; set; }

        /// <summary>The touches of this frame (host: set them; a copy is handed out).</summary>
        public static Touch[] touches
        {
            get => (Touch[])touchList.Clone();
            set => touchList = value ?? Array.Empty<Touch>();
        }

        public static int touchCount => touchList.Length;

        public static Touch GetTouch(int index) => touchList[index];

        /// <summary>Host/tests: releases every key and touch.</summary>
        public static void ResetInputAxes()
        {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            touchList = Array.Empty<Touch>();
        }
    }

    /// <summary>
    /// The game pings to learn whether it is online; here the ping stands for that check against
    /// the game server. Whatever address the code names (it is never contacted), the ping answers
    /// only if a TCP connection to the host and port of the game server's address succeeds
    /// (GAME_SERVER_URL, as BestHTTP.HTTPRequest.ServerUrl: this machine). An answer is seen from
    /// the next frame; without one isDone stays false, as for a ping that gets no reply.
    /// </summary>
    public sealed class Ping
    {
        private readonly int startFrame;
        private readonly bool answered;

        public Ping(string address)
        {
            var server = new Uri(BestHTTP.HTTPRequest.ServerUrl);
            ip = server.Host;
            startFrame = Time.frameCount;
            try
            {
                using (var client = new System.Net.Sockets.TcpClient())
                    answered = client.ConnectAsync(server.Host, server.Port).Wait(1000) && client.Connected;
            }
            catch (Exception)
            {
                answered = false; // refused or unreachable: no reply
            }
        }

        /// <summary>The address checked (the game server's host, not the one the code named).</summary>
        public string ip { get; }

        public bool isDone => answered && Time.frameCount > startFrame;

        public int time => isDone ? 0 : -1;

    }

    /// <summary>This machine, described as Unity describes a device.</summary>
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = RuntimeInformation.OSArchitecture + " " + RuntimeInformation.OSDescription;

        public static string deviceName { get; set; } = Environment.MachineName;

        public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;

    }

    /// <summary>JSON to an object's public fields, through Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);

    }

    /// <summary>
    /// A download: file:// URLs are read from disk (done after a frame); any other address is not
    /// reached and ends with an error, as no network is used.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly int startFrame;

        public WWW(string url)
        {
            this.url = url;
            startFrame = Time.frameCount;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                try { bytes = File.ReadAllBytes(path); }
                catch (Exception e) { error = "Cannot read file " + path + ": " + e.Message; }
            }
            else error = "Cannot connect to destination host";
        }

        public string url { get; }

        public byte[] bytes { get; } = Array.Empty<byte>();

        public string text => Encoding.UTF8.GetString(bytes);

        public string error { get; }

        public bool isDone => Time.frameCount > startFrame;

        public override bool keepWaiting => !isDone;

        /// <summary>The loaded audio as a clip named by its file; null when nothing was read.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            if (error != null) return null;
            return AudioClip.Named(Path.GetFileNameWithoutExtension(url));
        }

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);

        /// <summary>Form-style escaping: spaces become '+', other reserved bytes %XX.</summary>
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public void Dispose() { }
    }

    /// <summary>The platform's social services: by default a local user who signs in when asked.</summary>
    public static class Social
    {
        private static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get => active ?? (active = new LocalSocialPlatform());
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        private sealed class LocalSocialPlatform : ISocialPlatform
        {
            public ILocalUser localUser { get; } = new LocalUser();
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }

        public string oldName { get; }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>URL escaping as UnityWebRequest does it; the code only names this namespace.</summary>
    public class UnityWebRequest
    {
        public static string EscapeURL(string s) => WWW.EscapeURL(s, Encoding.UTF8);

    }
}
