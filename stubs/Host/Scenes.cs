// The host's scene list: the scenes are not shipped, so each build index names the root
// objects and the game's components the scene holds, and only the inspector values without
// which the code cannot run (each with a comment). What Singleton<T> makes on first use needs
// no line here.
using System;
using UnityEngine;

namespace Host
{
    public static class Scenes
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

        // Build index 1: the loader. Its classes join as the game joins the build.
        private static void BuildLoader()
        {
        }

        private static void BuildRegister()
        {
        }

        private static void BuildGame()
        {
        }
    }
}
