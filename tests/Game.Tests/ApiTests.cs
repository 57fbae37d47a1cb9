using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>ApiManager against the server stand-in, which each test starts and stops.</summary>
    [Collection("engine")]
    public class ApiTests : IDisposable
    {
        /// <summary>
        /// Fresh comes first, then the server is started and cleared, so each test begins with no
        /// player in the game and none on the server.
        /// </summary>
        public ApiTests()
        {
            Player.Fresh();
            GameServer.StartAndPointGameAtIt();
            GameServer.Clear();
        }

        /// <summary>
        /// Every test ends with the server stopped, so the next constructor can start its own.
        /// </summary>
        public void Dispose() => GameServer.Stop();

        [Fact]
        public void NewNickRegistersAndItsTokenIsSentWithTheNextRequests()
        {
            Engine.LoadSceneNow(0);
            Player.RunUntil(() => SceneManager.GetActiveScene().name == Host.Scenes.Register);
            string issued = null;
            // The token the registration event carries is kept to compare with the one the server
            // holds for the nick.
            EventManager.AddListener<string, string>("registered", (nick, token) => issued = token);
            LoginManager.Instance.nickInputField.text = "Ann";
            LoginManager.Instance.ProcessRegistrationClick();
            Player.RunUntil(() => SceneManager.GetActiveScene().name == Host.Scenes.Game);
            Engine.RunFor(1f);
            Assert.Equal(issued, GameServer.GetToken("Ann")); // kept: the game scene did not register again

            JObject player = null;
            ApiManager.Instance.GetPlayersCompany("Ann", reply => player = reply);
            Player.RunUntil(() => player != null);
            Assert.Equal("Ann", (string)player["nick"]);
        }

        [Fact]
        public void MoneyTheGameSetsReachesTheServer()
        {
            Player.NewGame("Ann");
            global::Player.SetMoney(12345UL, false);
            Player.RunUntil(() => (ulong?)GameServer.GetPlayer("Ann")["money"] == 12345UL);
        }

        [Fact]
        public void ARestartedServerStillKnowsThePlayerOnTheNextStart()
        {
            Player.NewGame("Ann");
            GameServer.Stop();
            GameServer.StartAndPointGameAtIt(); // a new server: what it knows comes from its file
            Player.StartAgainAfter(TimeSpan.Zero);
            global::Player.SetMoney(4321UL, false);
            Player.RunUntil(() => (ulong?)GameServer.GetPlayer("Ann")["money"] == 4321UL);
        }

        [Fact]
        public void ARefundAnAdministratorSetReachesThePlayerOnTheNextStart()
        {
            Player.NewGame("Ann");
            ulong money = global::Player.Instance.money;
            var crystals = global::Player.Instance.crystals;
            // The overrides go straight to the server, not through the game, as an administrator
            // would send them.
            using (var admin = new System.Net.Http.HttpClient())
                Assert.True(admin.PostAsync(GameServer.BaseUrl + "/v1/players/Ann/admin_overrides",
                    new System.Net.Http.StringContent("{\"money\":5000,\"crystals\":20,\"prestige_level\":1}")).Result.IsSuccessStatusCode);

            Player.StartAgainAfter(TimeSpan.Zero);
            // Prestige 1, waited for up to 5 seconds, marks the overrides as applied; money and
            // crystals are then each the earlier value plus the override, for example money +
            // 5000.
            Player.RunUntil(() => global::Player.Instance.prestige == 1, 5f);
            Assert.Equal(money + 5000UL, global::Player.Instance.money);
            Assert.Equal(crystals + 20, global::Player.Instance.crystals);
        }

        [Fact]
        public void TakenNickIsRefusedThroughTheServerErrorPath()
        {
            int registered = 0;
            string refusal = null;
            ApiManager.Instance.Register("Ann", false, _ => registered++, null, null);
            // The first registration must be on the server before the second is sent, so the
            // second is the one refused.
            Player.RunUntil(() => GameServer.GetToken("Ann") != null);
            ApiManager.Instance.Register("Ann", false, _ => registered++, null, error => refusal = error);
            Player.RunUntil(() => refusal != null);

            Assert.Contains(ApiManager.NICK_OR_COMPANY_EXISTS_ERROR, refusal);
            // The refused request reached only its error callback; the success count stays at the
            // first call's 1.
            Assert.Equal(1, registered);
        }

        [Fact]
        public void SetServerTimeTakesTheServersDateAndRunsItsCallback()
        {
            bool completed = false;
            ApiManager.Instance.SetServerTime(() => completed = true);
            Player.RunUntil(() => completed);

            Assert.NotNull(ApiManager.Instance.serverDateTime);
            // The server runs on this machine, so its date must lie within a minute of the local
            // UTC clock.
            Assert.True(Math.Abs((ApiManager.Instance.serverDateTime.Value - DateTime.UtcNow).TotalMinutes) < 1);
        }

        [Fact]
        public void WithTheServerDownRegisteringTakesTheNoConnectionPath()
        {
            // The server is stopped before the request, so it has nowhere to connect.
            GameServer.Stop();
            bool noConnection = false, serverError = false;
            ApiManager.Instance.Register("Ann", false, null, () => noConnection = true, _ => serverError = true);
            // Waiting on either flag lets a server-error answer end the wait too, and the
            // assertion below then fails instead of the wait.
            Player.RunUntil(() => noConnection || serverError);

            Assert.True(noConnection);
        }
    }
}
