// Stand-in for Unity's rendering, audio and layout members that the game only sets and reads
// back: RectTransform's layout values, Canvas, CanvasGroup, Camera (an orthographic projection
// onto the Screen), Renderer/SpriteRenderer, Sprite, Texture2D (with PNG encode/decode in
// ImageConversion), Animator (parameters, and the animation events the host names per trigger), AudioSource/AudioClip, Font, TextAsset, Screen (size
// settable by the host), Gizmos, QualitySettings and ScreenCapture. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public partial class RectTransform
    {
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        /// <summary>The position of the pivot relative to the anchors: here the local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>The rectangle in local space around the pivot.</summary>
        public Rect rect => new Rect(-pivot.x * m_SizeDelta.x, -pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public int sortingOrder { get; set; }

        public bool overrideSorting { get; set; }

        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;

        public bool ignoreParentGroups { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        private float? m_Aspect;

        /// <summary>The first enabled camera tagged "MainCamera" in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public bool orthographic { get; set; } = true;

        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get => m_Aspect ?? (Screen.height == 0 ? 1f : (float)Screen.width / Screen.height);
            set => m_Aspect = value;
        }

        public Color backgroundColor { get; set; } = Color.black;

        /// <summary>World to screen pixels through the orthographic view around the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Rotation and the orthographic flag are both ignored here, so a perspective camera
            // still maps orthographically. Unity projects through the camera's actual view.
            Vector3 d = position - transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * aspect;
            return new Vector3((d.x / halfWidth + 1f) * 0.5f * Screen.width, (d.y / halfHeight + 1f) * 0.5f * Screen.height, d.z);
        }

    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public bool flipX { get; set; }

        public bool flipY { get; set; }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }

        public Vector3 size { get; set; }

        public Vector3 extents => size * 0.5f;

        public Vector3 min => center - extents;

        public Vector3 max => center + extents;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Color32[] pixels;

        private Texture2D() : this(100, 100) { }

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[Math.Max(0, width * height)];
            return true;
        }

        public void SetPixels(Color[] colors)
        {
            pixels = new Color32[colors.Length];
            for (int i = 0; i < colors.Length; i++) pixels[i] = colors[i];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (width == 0 || height == 0) return Color.clear;
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            Color c00 = Pixel(x0, y0), c10 = Pixel(x0 + 1, y0), c01 = Pixel(x0, y0 + 1), c11 = Pixel(x0 + 1, y0 + 1);
            return Color.Lerp(Color.Lerp(c00, c10, fx), Color.Lerp(c01, c11, fx), fy);
        }

        /// <summary>
        /// Coordinates past an edge are clamped to it here. Unity's GetPixelBilinear follows the
        /// texture's wrap mode, which defaults to Repeat.
        /// </summary>
        private Color Pixel(int x, int y) =>
            pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void Apply() { }
    }

    /// <summary>PNG in and out of a Texture2D: 8-bit RGB or RGBA, non-interlaced.</summary>
    public static class ImageConversion
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        /// <summary>Decodes the PNG into the texture, which takes the image's own size.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
            int width = 0, height = 0, colorType = 0, bitDepth = 0, interlace = 0;
            var idat = new MemoryStream();
            for (int pos = 8; pos + 8 <= data.Length;)
            {
                int length = ReadInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    width = ReadInt(data, pos + 8);
                    height = ReadInt(data, pos + 12);
                    bitDepth = data[pos + 16];
                    colorType = data[pos + 17];
                    interlace = data[pos + 20];
                }
                else if (type == "IDAT") idat.Write(data, pos + 8, length);
                else if (type == "IEND") break;
                pos += 12 + length;
            }
            int channels = colorType == 6 ? 4 : colorType == 2 ? 3 : 0;
            if (width <= 0 || height <= 0 || bitDepth != 8 || channels == 0 || interlace != 0) return false;
            byte[] raw;
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
            using (var outStream = new MemoryStream())
            {
                z.CopyTo(outStream);
                raw = outStream.ToArray();
            }
            int stride = width * channels;
            if (raw.Length < (stride + 1) * height) return false;
            var prev = new byte[stride];
            var line = new byte[stride];
            var result = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)];
                Array.Copy(raw, y * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    line[i] = (byte)(line[i] + add);
                }
                // PNG rows run top to bottom; Unity's pixel rows run bottom to top.
                int row = height - 1 - y;
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    result[row * width + x] = new Color32(line[o], line[o + 1], line[o + 2], channels == 4 ? line[o + 3] : (byte)255);
                }
                byte[] t = prev; prev = line; line = t;
            }
            tex.width = width;
            tex.height = height;
            tex.pixels = result;
            return true;
        }

        public static byte[] EncodeToPNG(Texture2D tex)
        {
            int width = tex.width, height = tex.height, stride = width * 4;
            var raw = new byte[(stride + 1) * height];
            for (int y = 0; y < height; y++)
            {
                int row = height - 1 - y, o = y * (stride + 1) + 1;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = tex.pixels[row * width + x];
                    raw[o++] = c.r; raw[o++] = c.g; raw[o++] = c.b; raw[o++] = c.a;
                }
            }
            byte[] compressed;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                compressed = ms.ToArray();
            }
            var png = new MemoryStream();
            png.Write(Signature, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8; header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed);
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        private static int ReadInt(byte[] d, int o) => (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3];

        private static void WriteInt(byte[] d, int o, int v)
        {
            d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] body)
        {
            var len = new byte[4];
            WriteInt(len, 0, body.Length);
            s.Write(len, 0, 4);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, typeBytes), body) ^ 0xFFFFFFFFu;
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            s.Write(crcBytes, 0, 4);
        }

        private static uint Crc(uint crc, byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }

    /// <summary>Writes a PNG of the screen's size (a blank frame: nothing is drawn) to the path,
    /// relative paths under persistentDataPath as on a device.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, ImageConversion.EncodeToPNG(new Texture2D(Screen.width, Screen.height)));
        }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Rect rect { get; private set; } = new Rect(0, 0, 100, 100);

        public float pixelsPerUnit { get; private set; } = 100f;

        public Texture2D texture { get; private set; }

        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));

        /// <summary>
        /// The pivot is ignored, so bounds always stay centred on the origin as for a centre pivot.
        /// Unity offsets a sprite's bounds by its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public sealed class Font : Object
    {
        private Font() { }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }

        public byte[] bytes => m_Bytes;

        public string text => System.Text.Encoding.UTF8.GetString(m_Bytes);
    }

    public class Animator : Behaviour
    {
        // Parameters belong to this animator: a copy made by Instantiate starts with none.
        private Dictionary<int, bool> bools;
        private HashSet<int> triggers;
        private int stateOwner;

        private void OwnState()
        {
            if (stateOwner == GetInstanceID() && bools != null) return;
            stateOwner = GetInstanceID();
            bools = new Dictionary<int, bool>();
            triggers = new HashSet<int>();
        }

        public string playingState { get; private set; }

        /// <summary>A fixed 32-bit hash of the name (CRC-32).</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);

        public void SetBool(int id, bool value) { OwnState(); bools[id] = value; }

        public bool GetBool(string name) => GetBool(StringToHash(name));

        public bool GetBool(int id) { OwnState(); return bools.TryGetValue(id, out bool v) && v; }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));

        public void SetTrigger(int id)
        {
            OwnState();
            triggers.Add(id);
            foreach (ClipEvent e in clipEvents)
                if (e.trigger == id) pendingEvents.Add(new KeyValuePair<float, KeyValuePair<Animator, ClipEvent>>(Time.time + e.time, new KeyValuePair<Animator, ClipEvent>(this, e)));
            if (!eventsHooked) { eventsHooked = true; Engine.FrameHooks += SendDueEvents; }
        }

        /// <summary>The animation events of the clip a trigger starts (the controller is not shipped:
        /// the host names them): after `time` seconds the function is called on every script of this
        /// object, unless the bool `unless` is set by then.</summary>
        public void AddClipEvent(string trigger, float time, string function, string unless = null)
        {
            clipEvents.RemoveAll(e => e.trigger == StringToHash(trigger) && e.function == function);
            clipEvents.Add(new ClipEvent { trigger = StringToHash(trigger), time = time, function = function, unless = unless == null ? 0 : StringToHash(unless) });
        }

        private List<ClipEvent> clipEvents = new List<ClipEvent>();
        private static readonly List<KeyValuePair<float, KeyValuePair<Animator, ClipEvent>>> pendingEvents = new List<KeyValuePair<float, KeyValuePair<Animator, ClipEvent>>>();
        private static bool eventsHooked;

        private struct ClipEvent { public int trigger; public float time; public string function; public int unless; }

        private static void SendDueEvents()
        {
            foreach (var due in pendingEvents.ToArray())
            {
                if (due.Key > Time.time + 1e-4f) continue;
                pendingEvents.Remove(due);
                Animator animator = due.Value.Key;
                ClipEvent e = due.Value.Value;
                if (animator == null || !animator.gameObject.activeInHierarchy || (e.unless != 0 && animator.GetBool(e.unless))) continue;
                foreach (Component c in animator.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(c, e.function);
            }
        }

        public void Play(string stateName) => playingState = stateName;
    }

    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>
        /// Always 0 here, because nothing is loaded. Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get; private set; }

        internal static AudioClip Named(string name) => new AudioClip { name = name };
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        IT = 10,
        MOD = 12,
        MPEG = 13,
        OGGVORBIS = 14,
        S3M = 17,
        WAV = 20,
        XM = 21
    }

    public sealed class AudioSource : Behaviour
    {
        private bool paused;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop or Pause here, even for a clip that does not loop.
            // In Unity it turns false when the clip ends.
            isPlaying = clip != null;
            paused = false;
        }

        public void PlayOneShot(AudioClip clip) { }

        public void Stop()
        {
            isPlaying = false;
            paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            isPlaying = true;
            paused = false;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>The device screen: a portrait phone unless the host sets another size.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
