// Stands in for the Google Play Games plug-in (its Java side and sign-in service are not in the
// tree; no registry serves it): the client configuration, PlayGamesPlatform with its local user,
// and the saved-game client, as GooglePlayGamesController and SaveGameCloud call them. Sign-in
// signs in. Each saved game's bytes are kept in a file under Application.persistentDataPath, so a
// save written is the save read back. Callbacks run at once, on the caller's thread.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.OurUtils
{
    /// <summary>The plug-in's log: debug lines only while PlayGamesPlatform.DebugLogEnabled.</summary>
    public static class Logger
    {
        public static bool DebugLogEnabled { get; set; }

        public static void d(string msg)
        {
            if (DebugLogEnabled)
                Debug.Log(" *** [Play Games Plugin] DEBUG: " + msg);
        }

        public static void e(string msg)
        {
            Debug.LogWarning(" *** [Play Games Plugin] ERROR: " + msg);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Where a saved game is read from.</summary>
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        private readonly bool mEnableSavedGames;

        private PlayGamesClientConfiguration(Builder builder)
        {
            this.mEnableSavedGames = builder.HasEnableSaveGames();
        }

        public bool EnableSavedGames
        {
            get { return mEnableSavedGames; }
        }

        public class Builder
        {
            private bool mEnableSaveGames;

            public Builder EnableSavedGames()
            {
                mEnableSaveGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }

            internal bool HasEnableSaveGames()
            {
                return mEnableSaveGames;
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
        UseManual,
        UseLastKnownGood,
        UseMostRecentlySaved
    }

    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        private readonly string mNewDescription;
        private readonly TimeSpan? mNewPlayedTime;

        private SavedGameMetadataUpdate(Builder builder)
        {
            mNewDescription = builder.mNewDescription;
            mNewPlayedTime = builder.mNewPlayedTime;
        }

        public bool IsDescriptionUpdated { get { return mNewDescription != null; } }
        public string UpdatedDescription { get { return mNewDescription; } }
        public bool IsPlayedTimeUpdated { get { return mNewPlayedTime.HasValue; } }
        public TimeSpan? UpdatedPlayedTime { get { return mNewPlayedTime; } }

        public struct Builder
        {
            internal string mNewDescription;
            internal TimeSpan? mNewPlayedTime;

            public Builder WithUpdatedDescription(string description)
            {
                mNewDescription = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                mNewPlayedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(this);
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }
}

namespace GooglePlayGames
{
    /// <summary>The Play Games platform: the social platform of the game once activated.</summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesClientConfiguration sConfiguration = PlayGamesClientConfiguration.DefaultConfiguration;
        private static PlayGamesPlatform sInstance;

        private readonly PlayGamesLocalUser mLocalUser;
        private readonly PlayGamesClientConfiguration mConfiguration;
        private readonly FileSavedGameClient mSavedGameClient;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            mConfiguration = configuration;
            mLocalUser = new PlayGamesLocalUser();
            mSavedGameClient = new FileSavedGameClient(this);
        }

        public static bool DebugLogEnabled
        {
            get { return Logger.DebugLogEnabled; }
            set { Logger.DebugLogEnabled = value; }
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (sInstance == null)
                {
                    Logger.d("Instance was not initialized, using default configuration.");
                    InitializeInstance(sConfiguration);
                }
                return sInstance;
            }
        }

        /// <summary>Makes the platform with the configuration; a second call keeps the first platform.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (sInstance != null)
            {
                Logger.e("PlayGamesPlatform already initialized. Ignoring this call.");
                return;
            }
            sConfiguration = configuration;
            sInstance = new PlayGamesPlatform(configuration);
        }

        /// <summary>Makes Play Games the game's social platform (Social.Active).</summary>
        public static PlayGamesPlatform Activate()
        {
            Logger.d("Activating PlayGamesPlatform.");
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        public ISavedGameClient SavedGame
        {
            get { return mSavedGameClient; }
        }

        internal bool SavedGamesEnabled
        {
            get { return mConfiguration.EnableSavedGames; }
        }

        /// <summary>The signed-in player. Sign-in always succeeds.</summary>
        private sealed class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Logger.d("Signed in.");
                if (callback != null)
                    callback(true);
            }
        }

        private sealed class SavedGameMetadata : ISavedGameMetadata
        {
            public bool IsOpen { get; set; }
            public string Filename { get; set; }
            public string Description { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }
        }

        /// <summary>Saved games kept as files under persistentDataPath/SavedGames; description
        /// and played time in a second file beside each.</summary>
        private sealed class FileSavedGameClient : ISavedGameClient
        {
            private readonly PlayGamesPlatform mPlatform;

            internal FileSavedGameClient(PlayGamesPlatform platform)
            {
                mPlatform = platform;
            }

            private static string DataPath(string filename)
            {
                return Path.Combine(Application.persistentDataPath, "SavedGames", filename);
            }

            private static string MetadataPath(string filename)
            {
                return DataPath(filename) + ".meta";
            }

            private SavedGameRequestStatus Check(string filename)
            {
                if (!mPlatform.SavedGamesEnabled)
                {
                    Logger.e("Saved games are not enabled in the client configuration.");
                    return SavedGameRequestStatus.InternalError;
                }
                if (!mPlatform.mLocalUser.authenticated)
                    return SavedGameRequestStatus.AuthenticationError;
                // Only characters the file system forbids are refused here. The plug-in accepts a
                // filename only if it has 1 to 100 letters, digits, '.', '-', '_' or '~', so a
                // name allowed here may be refused there.
                if (string.IsNullOrEmpty(filename) || filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    return SavedGameRequestStatus.BadInputError;
                return SavedGameRequestStatus.Success;
            }

            /// <summary>
            /// The data source and conflict strategy are ignored, since one file is kept per saved
            /// game. The plug-in reads from its cache or the network as asked, and settles
            /// conflicting copies by the strategy.
            /// </summary>
            public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                SavedGameRequestStatus status = Check(filename);
                if (status != SavedGameRequestStatus.Success)
                {
                    callback(status, null);
                    return;
                }
                SavedGameMetadata metadata = new SavedGameMetadata { IsOpen = true, Filename = filename, Description = string.Empty };
                if (File.Exists(MetadataPath(filename)))
                {
                    string[] lines = File.ReadAllLines(MetadataPath(filename));
                    if (lines.Length > 0)
                        metadata.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(lines[0]));
                    if (lines.Length > 1)
                        metadata.Description = lines[1];
                }
                Logger.d("Opened saved game " + filename);
                callback(SavedGameRequestStatus.Success, metadata);
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                if (metadata == null || !metadata.IsOpen)
                {
                    completedCallback(SavedGameRequestStatus.BadInputError, null);
                    return;
                }
                SavedGameRequestStatus status = Check(metadata.Filename);
                if (status != SavedGameRequestStatus.Success)
                {
                    completedCallback(status, null);
                    return;
                }
                // A saved game never written reads as no bytes.
                string path = DataPath(metadata.Filename);
                completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                if (metadata == null || !metadata.IsOpen || updatedBinaryData == null)
                {
                    callback(SavedGameRequestStatus.BadInputError, null);
                    return;
                }
                SavedGameRequestStatus status = Check(metadata.Filename);
                if (status != SavedGameRequestStatus.Success)
                {
                    callback(status, null);
                    return;
                }
                SavedGameMetadata committed = new SavedGameMetadata
                {
                    IsOpen = false,
                    Filename = metadata.Filename,
                    Description = updateForMetadata.IsDescriptionUpdated ? updateForMetadata.UpdatedDescription : metadata.Description,
                    TotalTimePlayed = updateForMetadata.IsPlayedTimeUpdated ? updateForMetadata.UpdatedPlayedTime.Value : metadata.TotalTimePlayed
                };
                Directory.CreateDirectory(Path.GetDirectoryName(DataPath(metadata.Filename)));
                File.WriteAllBytes(DataPath(metadata.Filename), updatedBinaryData);
                File.WriteAllLines(MetadataPath(metadata.Filename), new[] { committed.TotalTimePlayed.Ticks.ToString(), committed.Description ?? string.Empty });
                Logger.d("Committed saved game " + metadata.Filename + " (" + updatedBinaryData.Length + " bytes)");
                callback(SavedGameRequestStatus.Success, committed);
            }
        }
    }
}
