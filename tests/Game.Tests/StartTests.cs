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
            Engine.RunFor(2.5f);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Engine.RunFor(1f);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
