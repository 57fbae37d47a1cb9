using System;
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class SaveGameTests
    {
        /// <summary>
        /// A fixed time, so a value read back can be compared exactly.
        /// </summary>
        static readonly DateTime SavedAt = new DateTime(2026, 3, 4, 5, 6, 7);

        /// <summary>Starts the game again on the same device: objects gone, PlayerPrefs read from disk, SaveGame loaded.</summary>
        static SaveGame Restart()
        {
            Engine.Reset();
            // Touching Instance creates SaveGame after the reset, and the frame after it lets
            // SaveGame load.
            SaveGame saveGame = SaveGame.Instance;
            Engine.Frame();
            return saveGame;
        }

        [Fact]
        public void CommittedValuesAreReadBackWhenTheGameStartsAgain()
        {
            Player.Fresh();
            // Off, so committing does not stamp over the savedAt this test writes itself.
            SaveGame.canSaveSavedAt = false;
            Restart();
            SaveGame.SaveString("nick", "Tester");
            SaveGame.SaveUlong("money", 12345678901234UL);
            SaveGame.Save("savedAt", SavedAt);
            SaveGame.SaveString("settings", "{\"isSoundOn\":false}");
            // A second of game time for the values to be written before the restart.
            Engine.RunFor(1f);
            // Read after the run; after the restart it must equal this saved value, not one that
            // kept counting.
            TimeSpan played = SaveGame.GetTimeSpan("timePlayed");

            Restart();

            Assert.True(SaveGame.IsGameLoaded());
            Assert.Equal("Tester", SaveGame.GetString("nick"));
            Assert.Equal(12345678901234UL, SaveGame.GetUlong("money"));
            Assert.Equal(SavedAt, SaveGame.Get("savedAt", DateTime.MinValue));
            Assert.Equal(played, SaveGame.GetTimeSpan("timePlayed"));
            Assert.Equal("{\"isSoundOn\":false}", SaveGame.GetString("settings"));
        }

        [Fact]
        public void AFloatAndADateSavedOnADeviceWithADecimalCommaReadBackTheSame()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // pl-PL writes 2.5 as "2,5". The culture is put back in finally so other tests run
            // with their own.
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            try
            {
                Player.Fresh();
                Restart();
                SaveGame.SaveString("nick", "Tester");
                SaveGame.SaveFloat("kiteBonusTimeLeft", 2.5f);
                SaveGame.Save("savedAt", SavedAt);
                Engine.RunFor(1f);

                Restart();

                Assert.Equal(2.5f, SaveGame.GetFloat("kiteBonusTimeLeft"));
                Assert.Equal(SavedAt, SaveGame.Get("savedAt", DateTime.MinValue));
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void CloudDataFromPrepareEncryptedDataReadsBackTheSameValues()
        {
            Player.Fresh();
            Restart();
            SaveGame.SaveString("authToken", "token");
            SaveGame.SaveUlong("money", 77UL);
            SaveGame.Save("savedAt", SavedAt);
            SaveGame.SaveTimeSpan("timePlayed", TimeSpan.FromMinutes(3));

            // The cloud bytes go through base64, as they do when read back as a string.
            byte[] cloud = SaveGame.PrepareEncryptedData();
            SaveGameData data = SaveGame.Instance.GetSaveGameData(Convert.ToBase64String(cloud));

            Assert.Equal("token", data.dictionary["authToken"]);
            Assert.Equal(77UL, data.dictionary["money"]);
            Assert.Equal(SavedAt, data.dictionary["savedAt"]);
            Assert.Equal(TimeSpan.FromMinutes(3), data.dictionary["timePlayed"]);
        }

        [Fact]
        public void TheLegacySingleSaveIsMigratedToOneKeyPerValue()
        {
            Player.Fresh();
            Restart();
            var legacy = new SaveGameData();
            legacy.dictionary["nick"] = "Old";
            legacy.dictionary["money"] = 500UL;
            legacy.dictionary["savedAt"] = SavedAt;
            // The legacy form is one PlayerPrefs key holding the whole dictionary, encrypted and
            // in base64.
            PlayerPrefs.SetString("savegame", Convert.ToBase64String(SaveGame.PrepareEncryptedData(legacy)));
            PlayerPrefs.Save();

            Restart();

            Assert.True(SaveGame.IsGameLoaded());
            Assert.Equal("Old", SaveGame.GetString("nick"));
            Assert.Equal(500UL, SaveGame.GetUlong("money"));
            Assert.Equal(SavedAt, SaveGame.Get("savedAt", DateTime.MinValue));
        }

        [Fact]
        public void ACloudSaveReplacesTheLocalSave()
        {
            Player.Fresh();
            Restart();
            SaveGame.SaveString("nick", "Local");
            // This value is not in the cloud data and must be gone afterwards, so a cloud load
            // replaces the local save rather than merging with it.
            SaveGame.SaveString("mailbox", "local mail", true);
            var cloud = new SaveGameData();
            cloud.dictionary["nick"] = "Cloud";
            cloud.dictionary["money"] = 9UL;

            SaveGame.Instance.LoadSaveGameFromCloud(SaveGame.PrepareEncryptedData(cloud));
            Restart();

            Assert.Equal("Cloud", SaveGame.GetString("nick"));
            Assert.Equal(9UL, SaveGame.GetUlong("money"));
            Assert.Null(SaveGame.GetString("mailbox"));
        }

        [Fact]
        public void OfflineTimeRunsFromTheLastCommitToTheServerTime()
        {
            Player.Fresh();
            Restart();
            // Nothing saved yet, so there is no offline time.
            Assert.Equal(0, SaveGame.Instance.GetOfflineTime());
            // Only this commit stamps savedAt; the flag is switched off again so later saves keep
            // it.
            SaveGame.canSaveSavedAt = true;
            SaveGame.SaveString("nick", "Tester", true);
            SaveGame.canSaveSavedAt = false;

            Restart();
            DateTime savedAt = SaveGame.Get("savedAt", DateTime.MinValue);
            ApiManager.Instance.serverDateTime = savedAt.AddSeconds(90);
            Assert.Equal(90, SaveGame.Instance.GetOfflineTime());
            // A server time before savedAt gives 0, not a negative time.
            ApiManager.Instance.serverDateTime = savedAt.AddSeconds(-90);
            Assert.Equal(0, SaveGame.Instance.GetOfflineTime());
        }
    }
}
