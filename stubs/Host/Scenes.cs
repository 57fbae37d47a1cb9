// The host's scene list: the scenes are not shipped, so each build index names the root
// objects and the game's components the scene holds, and only the inspector values without
// which the code cannot run (each with a comment). What Singleton<T> makes on first use needs
// no line here.
using System;
using UnityEngine;
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.Tasks;

namespace Host
{
    public static partial class Scenes
    {
        public const string Splash = "Splash";
        public const string Loader = "Loading";
        public const string Register = "isb_Register";
        public const string Game = "isb_Game";

        /// <summary>Fills the engine's scene list (build index order) once.</summary>
        public static void RegisterAll()
        {
            Engine.Scenes.Clear();
            Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(Splash, BuildSplash));
            Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(Loader, BuildLoader));
            Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(Register, BuildRegister));
            Engine.Scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(Game, BuildGame));
        }

        // Build index 0: the splash screen, which loads build index 1 after its time.
        private static void BuildSplash()
        {
            new GameObject("Splash").AddComponent<global::Splash>();
        }

        // Build index 1: the loader. SaveGame loads the save in its Start and raises
        // "saveGameLoadingCompleted", on which GameLoadingController picks the next scene.
        private static void BuildLoader()
        {
            new GameObject("GameLoadingController").AddComponent<GameLoadingController>();
            new GameObject("SaveGame").AddComponent<SaveGame>();
        }

        // isb_Register: the nick form. LoginManager's inspector fields are its screen's objects;
        // Player and SaveGame are here because registering saves the nick and the start money
        // through them (Player listens for "registered"). ApiManager comes before Player: it keeps
        // the token on "registered" before Player sends the start money with it.
        private static void BuildRegister()
        {
            new GameObject("SaveGame").AddComponent<SaveGame>();
            new GameObject("ApiManager").AddComponent<ApiManager>();
            new GameObject("Player").AddComponent<global::Player>();
            GameObject canvas = new GameObject("Canvas");
            GameObject form = new GameObject("Login");
            form.SetActive(false); // the inspector references are set before Awake runs
            form.transform.SetParent(canvas.transform);
            var login = form.AddComponent<LoginManager>();
            login.nickInputField = Child(canvas, "Nick").AddComponent<TMPro.TMP_InputField>();
            login.congratulations = Child(canvas, "Congratulations");
            login.description = Child(canvas, "Description");
            login.errorText = Child(canvas, "Error").AddComponent<TMPro.TextMeshProUGUI>();
            login.waitingForServerResponse = Child(canvas, "Waiting for server response");
            login.waitingForServerResponse.AddComponent<Animator>();
            login.waitingForServerResponse.SetActive(false);
            login.submitButton = Child(canvas, "Confirm").AddComponent<UnityEngine.UI.Button>();
            login.loadingText = Child(canvas, "Loading");
            login.loadingText.SetActive(false);
            login.backgroundColor = Child(canvas, "Background");
            login.loadingFromCloud = Child(canvas, "Loading from cloud");
            login.loadingFromCloud.SetActive(false);
            form.SetActive(true);
        }

        // isb_Game: the factory. SaveGame comes first: its Start loads the save and raises
        // "saveGameLoadingCompleted", on which Player loads its data before the others start.
        // Each part of the scene is built in its own file (Scenes.Game.*.cs).
        private static void BuildGame()
        {
            new GameObject("SaveGame").AddComponent<SaveGame>();
            new GameObject("Player").AddComponent<global::Player>();
            // Their Start loads data that the line, the rewards and the panels read in theirs.
            new GameObject("QuickUpgrades").AddComponent<QuickUpgrades>();
            new GameObject("RawMaterials").AddComponent<RawMaterials>();
            GameObject canvas = new GameObject("Canvas");
            // Bonuses makes its list in Start; the line's parts read it in theirs (a part left on
            // the line by the last start moves at the line's bonus speed).
            Child(canvas, "Bonuses").AddComponent<Bonuses>();
            BuildProductionLine(canvas);
            BuildMenuAndPanels(canvas);
            BuildRewards(canvas);
            BuildWorkers(canvas);
            BuildCombo(canvas); // last: Combo's Start reads the quick upgrades that QuickUpgrades.Start loads
            // Asks the server, a second after the start, for a refund an administrator set.
            new GameObject("RefundFromApi").AddComponent<RefundFromApi>();
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>A prefab the inspector references: the Resources placeholder at path, carrying
        /// the game's component T (placeholders only make engine and UI components by themselves).</summary>
        internal static T Prefab<T>(string path) where T : Component
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            return prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
        }

        /// <summary>The game's component T on a part of a placeholder prefab (placeholders only make
        /// engine and UI components by themselves).</summary>
        internal static T Part<T>(Transform part) where T : Component => part.GetComponent<T>() ?? part.gameObject.AddComponent<T>();

        /// <summary>Sets a private [SerializeField] inspector field.</summary>
        internal static void SetField(object component, string field, object value)
        {
            component.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .SetValue(component, value);
        }
    }
}
