// Stand-in for the Unity player loop: one frame advances Time by a fixed step, runs pending
// Start messages, Update, coroutines, the per-frame hooks of other stand-ins (tweens, HTTP
// callbacks), LateUpdate, deferred Destroy and scene loads. Messages are the game's private
// methods, called by name through reflection; an exception in one is logged, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time per frame (setting UNITY_FRAME_STEP).</summary>
        public static float FrameStep = float.TryParse(Environment.GetEnvironmentVariable("UNITY_FRAME_STEP"),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) ? s : 0.05f;

        /// <summary>Called once a frame after coroutines: tweens and HTTP callbacks hook in here.</summary>
        public static event Action FrameHooks;

        /// <summary>Build index → (scene name, builder). The host fills it.</summary>
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();

        /// <summary>Exceptions thrown by the game's messages and coroutines (logged as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        [ThreadStatic] internal static GameObject constructingFor;

        private static readonly List<Component> pendingStart = new List<Component>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingOperation;
        internal static Scene activeScene = new Scene("", -1);

        internal static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        // ---------- the frame ----------

        public static void Frame()
        {
            Time.Advance(FrameStep);
            RunPendingStarts();
            // This stub never sends FixedUpdate, while Unity calls it on its fixed physics step.
            foreach (Behaviour b in LiveBehaviours()) if (started.Contains(b)) Send(b, "Update");
            foreach (Coroutine co in coroutines.ToArray()) StepCoroutine(co);
            coroutines.RemoveAll(c => c.done || c.stopped);
            if (FrameHooks != null)
                foreach (Action hook in FrameHooks.GetInvocationList())
                {
                    try { hook(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            foreach (Behaviour b in LiveBehaviours()) if (started.Contains(b)) Send(b, "LateUpdate");
            ProcessDestroyQueue();
            ProcessPendingScene();
            Time.frameCount++;
        }

        /// <summary>Runs frames for the given seconds of game time, without sleeping.</summary>
        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Sends a message (OnApplicationPause, OnApplicationQuit...) to every live behaviour.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in LiveBehaviours()) Send(b, message, args);
        }

        /// <summary>Forgets every object, scene, coroutine and the time: a fresh player (tests).</summary>
        public static void Reset()
        {
            // Repeated: an OnDisable/OnDestroy that reaches a destroyed singleton makes a new object.
            for (int pass = 0; pass < 10 && SceneObjects.Count > 0; pass++)
                foreach (GameObject go in SceneObjects.ToArray()) if (go.transform.parentInternal == null) DestroyNow(go);
            SceneObjects.Clear(); pendingStart.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear();
            destroyQueue.Clear(); Exceptions.Clear(); pendingScene = -1; pendingOperation = null;
            activeScene = new Scene("", -1); QuitRequested = false;
            Time.ResetClock();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            DG.Tweening.DOTween.KillAll();
            Input.ResetInputAxes();
            UnityEngine.Purchasing.CodelessIAPStoreListener.approvePurchase = null;
            UnityEngine.Advertisements.Advertisement.ready = false;
            UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Skipped;
        }

        internal static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (GameObject go in SceneObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && !b.destroyed && b.enabled) yield return b;
            }
        }

        private static void RunPendingStarts()
        {
            for (int guard = 0; guard < 10 && pendingStart.Count > 0; guard++)
            {
                foreach (Component c in pendingStart.ToArray())
                {
                    if (c.destroyed) { pendingStart.Remove(c); continue; }
                    if (!(c is Behaviour b) || !b.isActiveAndEnabled || started.Contains(c)) continue;
                    pendingStart.Remove(c);
                    started.Add(c);
                    object result = Send(c, "Start");
                    if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.destroyed) mb.StartCoroutine(routine);
                }
            }
        }

        // ---------- messages ----------

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name if the component's class has it; returns its result.</summary>
        public static object Send(Component c, string message, params object[] args)
        {
            if (c.destroyed && message != "OnDestroy") return null;
            MethodInfo m = FindMethod(c.GetType(), message, args.Length);
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, c); return null; }
        }

        internal static Component AttachComponent(GameObject go, Type type, bool runMessages)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && go.components.Count > 0 && !go.components.Any(x => need.IsInstanceOfType(x)))
                        AttachComponent(go, need, runMessages);
            GameObject previous = constructingFor;
            constructingFor = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, nonPublic: true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { constructingFor = previous; }
            c.SetGameObject(go);
            go.components.Add(c);
            if (runMessages && go.activeInHierarchy) Wake(c);
            return c;
        }

        private static void Wake(Component c)
        {
            if (!awoken.Contains(c))
            {
                awoken.Add(c);
                if (c is Behaviour) Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed)
            {
                Send(c, "OnEnable");
                if (!started.Contains(c) && !pendingStart.Contains(c)) pendingStart.Add(c);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (GameObject g in Descendants(go, includeSelf: true).ToList())
            {
                if (g.destroyed || g.activeInHierarchy != active) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (active) Wake(c);
                    else
                    {
                        if (c is Behaviour b && b.enabled && awoken.Contains(c)) Send(c, "OnDisable");
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled) Wake(b);
            else if (awoken.Contains(b)) Send(b, "OnDisable");
        }

        internal static IEnumerable<GameObject> Descendants(GameObject go, bool includeSelf)
        {
            if (includeSelf) yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject d in Descendants(child.gameObject, true))
                    yield return d;
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            SceneObjects.Add(go);
        }

        // ---------- coroutines ----------

        internal static void StepCoroutine(Coroutine co)
        {
            if (co.done || co.stopped) return;
            if (co.owner.destroyed || co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) { co.stopped = true; return; }
            if (!coroutines.Contains(co)) coroutines.Add(co);
            if (!co.Ready()) return;
            for (int guard = 0; guard < 10000; guard++)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, co.owner); co.done = true; break; }
                if (co.stopped) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.Wait(y);
                return;
            }
            if (co.done) co.owner.coroutines.Remove(co);
        }

        // ---------- destroy ----------

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj.destroyQueued && delay <= 0f) return;
            obj.destroyQueued = true;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroyQueue()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time + 1e-4f) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                List<GameObject> tree = Descendants(go, includeSelf: true).ToList();
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                    {
                        if (wasActive && g.activeInHierarchy && c is Behaviour b && b.enabled && awoken.Contains(c)) Send(c, "OnDisable");
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (awoken.Contains(c)) Send(c, "OnDestroy");
                go.transform.parentInternal?.children.Remove(go.transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) { c.destroyed = true; Forget(c); }
                    g.destroyed = true;
                    SceneObjects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                // This stub leaves a Transform silently, while Unity logs an error on destroying
                // one.
                if (c is Transform) return;
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && awoken.Contains(c)) Send(c, "OnDisable");
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (awoken.Contains(c)) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        private static void Forget(Component c)
        {
            pendingStart.Remove(c);
            awoken.Remove(c);
            started.Remove(c);
        }

        // ---------- Instantiate ----------

        internal static Object Clone(Object original, Transform parent, Vector3? position)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null)
            {
                copy.transform.parentInternal = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (GameObject g in Descendants(copy, includeSelf: true).ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray()) if (!c.destroyed) Wake(c);
            return original is Component ? map[original] : copy;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, asset: false)
            {
                tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder,
            };
            go.activeSelf_ = src.activeSelf_;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                GameObject previous = constructingFor;
                constructingFor = go;
                Component clone;
                try { clone = (Component)Activator.CreateInstance(c.GetType(), nonPublic: true); }
                finally { constructingFor = previous; }
                clone.SetGameObject(go);
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentInternal = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                // This stub copies every field, private and [NonSerialized] ones too, while
                // Unity's Instantiate copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Transform)) continue;
                    object v = f.GetValue(from);
                    // Unity does not serialize a dictionary or a plain class without [Serializable]:
                    // the copy keeps its own initial value instead of sharing the original's object.
                    if (IsPlainObject(v) && !IsSerializedClass(v.GetType())) continue;
                    f.SetValue(to, CopyValue(v, map));
                }
            }
        }

        private static bool IsPlainObject(object v) =>
            v != null && !(v is Object) && !(v is string) && !(v is Array) && !(v is Events.UnityEventBase) && !v.GetType().IsValueType
            && !(v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>));

        private static bool IsSerializedClass(Type t) =>
            t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                // The copy gets an empty event here, while Unity's Instantiate keeps the
                // persistent listeners.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a when !(a.GetType().GetElementType().IsValueType):
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                case object plain when IsSerializedClass(plain.GetType()):
                    // A [Serializable] class is copied by value, as Unity's serializer does.
                    return CopyReferenceFields(plain, memberwiseClone.Invoke(plain, null), map);
                case ValueType s when s.GetType().IsSerializable && !s.GetType().IsPrimitive && !s.GetType().IsEnum && s.GetType().Assembly != typeof(object).Assembly:
                    // A [Serializable] struct's references point into the copy too.
                    return CopyReferenceFields(s, s, map);
                // An array of value types ends up here, so the copy shares the original's array,
                // while Unity's Instantiate gives the copy its own array.
                default: return v;
            }
        }

        /// <summary>Sets each reference field of the copy to the copy of the original's value.</summary>
        private static object CopyReferenceFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) f.SetValue(to, CopyValue(f.GetValue(from), map));
            return to;
        }

        // ---------- scenes ----------

        internal static void ProcessPendingScene()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            LoadSceneNow(index);
            if (pendingOperation != null) { pendingOperation.Complete(); pendingOperation = null; }
        }

        /// <summary>Unloads what is not DontDestroyOnLoad and builds the scene of that build index.</summary>
        public static void LoadSceneNow(int index)
        {
            // This stub throws, while Unity logs an error and loads nothing.
            if (index < 0 || index >= Scenes.Count) throw new ArgumentException("Scene with build index " + index + " is not in the host's scene list");
            foreach (GameObject go in SceneObjects.ToArray())
                if (!go.destroyed && go.transform.parentInternal == null && !go.dontDestroyOnLoad) DestroyNow(go);
            activeScene = new Scene(Scenes[index].Key, index);
            Scenes[index].Value?.Invoke();
            SceneManager.RaiseSceneLoaded(activeScene);
        }

        internal static int SceneIndex(string name)
        {
            int i = Scenes.FindIndex(s => s.Key == name);
            // This stub throws, while Unity logs an error for a scene not in the build.
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the host's scene list");
            return i;
        }

        internal static IEnumerable<GameObject> RootObjects() =>
            SceneObjects.Where(g => !g.destroyed && g.transform.parentInternal == null);
    }

    public partial class Object
    {
        internal Object ShallowCopy()
        {
            var copy = (Object)MemberwiseClone();
            copy.destroyQueued = false;
            return copy;
        }
    }
}
