using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class StartTests
    {
        [Fact]
        public void SplashLoadsBuildIndexOneAfterItsTime()
        {
            Player.Fresh();
            Engine.LoadSceneNow(0);
            // 2.9 s is still before the switch; frames then run until it comes, for at most 10 s
            // of game time.
            Engine.RunFor(2.9f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            while (SceneManager.GetActiveScene().buildIndex == 0 && Time.time < 10f) Engine.Frame();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
