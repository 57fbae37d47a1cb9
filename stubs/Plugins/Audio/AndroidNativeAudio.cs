// Stands in for the Android Native Audio plug-in (an Asset Store package; its Android side is not
// in the tree): AndroidNativeAudio (sound pool) and ANAMusic (music players) as Sounds.cs and
// LeavingGame.cs call them. Loads give ids, plays and pauses are logged; no sound file is read.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudio
{
    private static readonly Dictionary<int, string> files = new Dictionary<int, string>();
    private static int lastFileId;
    private static int lastStreamId;
    private static bool poolMade;

    public static void makePool(int maxStreams = 16)
    {
        poolMade = true;
        Debug.Log("[AndroidNativeAudio] pool of " + maxStreams + " streams");
    }

    /// <summary>Gives the file an id; the file is not read.</summary>
    public static int load(string audioFile, bool usePersistentDataPath = false, Action<int> callback = null)
    {
        int fileId = ++lastFileId;
        files[fileId] = audioFile;
        Debug.Log("[AndroidNativeAudio] load " + audioFile + " as " + fileId);
        if (callback != null)
            callback(fileId);
        return fileId;
    }

    /// <summary>Plays a loaded file; gives the stream id, or -1 when there is no pool or no such file.</summary>
    public static int play(int fileID, float leftVolume = 1, float rightVolume = -1, int priority = 1, int loop = 0, float rate = 1)
    {
        if (!poolMade || !files.ContainsKey(fileID))
            return -1;
        int streamId = ++lastStreamId;
        Debug.Log("[AndroidNativeAudio] play " + files[fileID] + " (stream " + streamId + ", volume " + leftVolume + ")");
        return streamId;
    }

    public static void pauseAll()
    {
        Debug.Log("[AndroidNativeAudio] pause all");
    }

    public static void releasePool()
    {
        poolMade = false;
        files.Clear();
        Debug.Log("[AndroidNativeAudio] pool released");
    }
}

public static class ANAMusic
{
    private static readonly Dictionary<int, string> players = new Dictionary<int, string>();
    private static readonly Dictionary<int, bool> looping = new Dictionary<int, bool>();
    private static int lastMusicId;

    /// <summary>Gives the music file a player id; the file is not read.</summary>
    public static int load(string audioFile, bool usePersistentDataPath = false, bool loadAsync = true, Action<int> loadedCallback = null, bool autoPlay = false)
    {
        int musicId = ++lastMusicId;
        players[musicId] = audioFile;
        Debug.Log("[ANAMusic] load " + audioFile + " as " + musicId);
        if (loadAsync)
        {
            // An asynchronous load ends on the next frame, after the caller has the id.
            Action loaded = null;
            loaded = () =>
            {
                Engine.FrameHooks -= loaded;
                Loaded(musicId, loadedCallback, autoPlay);
            };
            Engine.FrameHooks += loaded;
        }
        else
        {
            Loaded(musicId, loadedCallback, autoPlay);
        }
        return musicId;
    }

    private static void Loaded(int musicId, Action<int> loadedCallback, bool autoPlay)
    {
        if (!players.ContainsKey(musicId))
            return;
        if (loadedCallback != null)
            loadedCallback(musicId);
        if (autoPlay)
            play(musicId);
    }

    public static void play(int musicID, Action<int> completionCallback = null)
    {
        if (!players.ContainsKey(musicID))
            return;
        Debug.Log("[ANAMusic] play " + players[musicID] + (looping.ContainsKey(musicID) && looping[musicID] ? " (looping)" : string.Empty));
    }

    public static void setLooping(int musicID, bool looping)
    {
        if (players.ContainsKey(musicID))
            ANAMusic.looping[musicID] = looping;
    }

    public static void pauseAll()
    {
        Debug.Log("[ANAMusic] pause all");
    }

    public static void release(int musicID)
    {
        if (players.Remove(musicID))
            Debug.Log("[ANAMusic] released " + musicID);
        looping.Remove(musicID);
    }

    /// <summary>The plug-in pauses its players when the app is paused.</summary>
    public static void OnApplicationPause(bool paused)
    {
        if (paused)
            pauseAll();
    }
}
