using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Starts a fresh player: no objects, a new empty save folder, the host's scene list.</summary>
    public static class Player
    {
        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
            Engine.Reset();
            Host.Scenes.RegisterAll();
            return dir;
        }

        /// <summary>A first start, as the player makes it: splash, loader, the nick typed on the
        /// register screen against the server stand-in, then the game scene, run for a second.</summary>
        public static void NewGame(string nick = "Tester")
        {
            Fresh();
            if (GameServer.BaseUrl == null) GameServer.StartAndPointGameAtIt();
            GameServer.Clear();
            Engine.LoadSceneNow(0);
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Host.Scenes.Register);
            LoginManager.Instance.nickInputField.text = nick;
            LoginManager.Instance.ProcessRegistrationClick();
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Host.Scenes.Game);
            Engine.RunFor(1f);
        }

        /// <summary>Quits with the game's clock set back by the time away (the save keeps that
        /// moment), then starts again at the right time.</summary>
        internal static void StartAgainAfter(TimeSpan away)
        {
            global::Player.serverTimeOffsetInSeconds = -away.TotalSeconds;
            try { Host.Commands.Quit(); }
            finally { global::Player.serverTimeOffsetInSeconds = 0; }
            Engine.Reset();
            Host.Scenes.RegisterAll();
            Engine.LoadSceneNow(0);
            RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Host.Scenes.Game);
            Engine.RunFor(1f);
        }

        /// <summary>A full tap, as the host's click makes it: pointer down, then click.</summary>
        public static void Tap(Transform t)
        {
            var tap = new PointerEventData(null);
            ExecuteEvents.Execute(t.gameObject, tap, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(t.gameObject, tap, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>The panel a manager opened under its own object (the newest copy of the prefab).</summary>
        public static Transform Shown(Component owner, string prefab = "Panel container") =>
            Enumerable.Range(0, owner.transform.childCount).Select(i => owner.transform.GetChild(i))
                .Last(t => t.name == prefab + "(Clone)");

        /// <summary>Runs a long wait in one-second frames (waits of game time in minutes or hours).</summary>
        public static void RunLong(float seconds)
        {
            float step = Engine.FrameStep;
            Engine.FrameStep = 1f;
            try { Engine.RunFor(seconds); }
            finally { Engine.FrameStep = step; }
        }

        /// <summary>Runs frames until the condition holds (at most a minute of game time).</summary>
        public static void RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                Assert.True(Time.time < end, "timed out waiting");
                Engine.Frame();
            }
        }
    }

    [CollectionDefinition("engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
