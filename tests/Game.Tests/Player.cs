using System;
using System.IO;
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
    }

    [CollectionDefinition("engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
