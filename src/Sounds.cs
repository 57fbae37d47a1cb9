/*
 * Plays looping background music and one-shot sound effects for each SoundName. On Android it uses
 * native audio plugins; on other platforms it uses two Unity AudioSources with clips loaded from
 * streaming assets. Start loads everything once and keeps the object alive across scenes.
 * PlaySound and PlayMusic check the Settings singleton before playing anything. On Android, failed
 * sound plays rebuild the plugin pool and retry one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sounds : Singleton<Sounds>
{
	private int musicId;

	private AudioSource musicSource;

	private AudioSource soundSource;

	private AudioClip musicClip;

	private const string SoundsFolder = "Sounds/";

	private const string MusicFile = "Music.mp3";

	private string soundsPath;

	private Dictionary<SoundName, int> soundIds = new Dictionary<SoundName, int>();

	private Dictionary<SoundName, AudioClip> soundClips = new Dictionary<SoundName, AudioClip>();

	private const string PoolErrorMessage = "Use makePool() before load()";

	private const float SoundVolume = 0.25f;

	/// <summary>
	/// Static, so its value is shared by every instance; PlayMusic sets it and StopMusic clears it,
	/// which stops PlayMusic from restarting a track already marked as playing.
	/// </summary>
	private static bool isMusicPlaying;

	/// <summary>
	/// Only PlayMusic sets this, so ReleaseMusicAndSounds releases the music id only if the music
	/// was started at least once.
	/// </summary>
	private bool musicWasStarted;

	public void StopSounds()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidNativeAudio.pauseAll();
		}
		else
		{
			soundSource.Stop();
		}
	}

	public void StopMusic()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			ANAMusic.pauseAll();
		}
		else
		{
			musicSource.Pause();
		}
		isMusicPlaying = false;
	}

	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		if (Application.platform == RuntimePlatform.Android)
		{
			musicId = ANAMusic.load(SoundsFolder + MusicFile, false, true, OnMusicLoaded, false);
			// Sizes the pool to the number of SoundName values, so each sound gets one slot.
			AndroidNativeAudio.makePool(Enum.GetValues(typeof(SoundName)).Length);
			foreach (SoundName soundName in Enum.GetValues(typeof(SoundName)))
			{
				if (!this.soundIds.ContainsKey(soundName))
				{
					this.soundIds.Add(soundName, AndroidNativeAudio.load(SoundsFolder + soundName.ToString() + ".mp3", false, null));
				}
			}
		}
		else
		{
			this.soundsPath = "file://" + Application.streamingAssetsPath.Replace("//", "/") + "//Sounds//";
			musicSource = base.gameObject.AddComponent<AudioSource>();
			soundSource = base.gameObject.AddComponent<AudioSource>();
			// Only effects are lowered to 0.25; music keeps the AudioSource default volume of 1.
			soundSource.volume = SoundVolume;
			// Loading is asynchronous, so PlaySound skips a sound until its clip has been added to
			// soundClips.
			StartCoroutine(LoadMusic());
			foreach (SoundName soundName in Enum.GetValues(typeof(SoundName)))
			{
				StartCoroutine(LoadSound(soundName));
			}
		}
	}

	private IEnumerator PlaySoundInNextFrame(SoundName soundName)
	{
		yield return null;
		PlaySound(soundName);
	}

	private void ReleaseMusicAndSounds()
	{
		if (musicWasStarted)
		{
			ANAMusic.release(musicId);
		}
		AndroidNativeAudio.releasePool();
		soundIds.Clear();
	}

	private IEnumerator LoadMusic()
	{
		WWW www = new WWW(soundsPath + MusicFile);
		yield return www;
		musicClip = www.GetAudioClip(false, false, AudioType.MPEG);
		// The 0 only matches the Android callback signature; the id is not read.
		OnMusicLoaded(0);
	}

	private void OnMusicLoaded(int id)
	{
		try
		{
			if (Singleton<Settings>.Instance.data.isMusicOn)
			{
				this.PlayMusic();
			}
		}
		catch
		{
			// If reading settings or playing throws, for example because Settings is not ready
			// yet, it tries once more after one second.
			this.StartCoroutine(OnMusicLoaded(1f));
		}
	}

	public void PlaySound(SoundName soundName)
	{
		if (Singleton<Settings>.Instance.data.isSoundOn)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (!this.soundIds.ContainsKey(soundName))
				{
					try
					{
						this.soundIds.Add(soundName, AndroidNativeAudio.load(SoundsFolder + soundName.ToString() + ".mp3", false, null));
					}
					catch (Exception ex)
					{
						// Only the plugin's pool error rebuilds the pool; other load errors are
						// dropped, and the play below then throws on the missing key.
						if (ex.Message.Contains(PoolErrorMessage))
						{
							this.OnPoolProblem(soundName);
						}
					}
				}
				try
				{
					int streamId = AndroidNativeAudio.play(this.soundIds[soundName], SoundVolume, SoundVolume, 1, 0, 1f);
					// A stream id of 0 is treated as a play that did not start, and the sound is
					// tried again on the next frame.
					if (streamId == 0)
					{
						this.StartCoroutine(PlaySoundInNextFrame(soundName));
					}
				}
				catch
				{
					// The pool is rebuilt with this sound loaded, and the play is retried on the
					// next frame.
					this.OnPoolProblem(soundName);
					this.StartCoroutine(PlaySoundInNextFrame(soundName));
				}
			}
			else if (soundClips.ContainsKey(soundName))
			{
				soundSource.PlayOneShot(soundClips[soundName]);
			}
		}
	}

	public void OnApplicationQuit()
	{
		if (Application.platform == RuntimePlatform.Android && !LeavingGame.gameWasClosed)
		{
			ReleaseMusicAndSounds();
		}
	}

	private IEnumerator OnMusicLoaded(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (Singleton<Settings>.Instance.data.isMusicOn)
		{
			PlayMusic();
		}
	}

	public void PlayMusic()
	{
		if (!isMusicPlaying)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				ANAMusic.setLooping(musicId, true);
				ANAMusic.play(musicId, null);
			}
			else if (!musicSource.isPlaying)
			{
				musicSource.clip = musicClip;
				musicSource.loop = true;
				musicSource.Play();
			}
			else
			{
				musicSource.UnPause();
			}
			isMusicPlaying = true;
			musicWasStarted = true;
		}
	}

	public void RemoveSoundsOfButtons()
	{
		// With these ids removed, the next PlaySound on Android loads both sounds again from file.
		this.soundIds.Remove(SoundName.ButtonPressed);
		this.soundIds.Remove(SoundName.PanelClosed);
	}

	private void OnPoolProblem(SoundName soundName)
	{
		AndroidNativeAudio.makePool(Enum.GetValues(typeof(SoundName)).Length);
		// Every stored id is dropped with the old pool. Other sounds are loaded again lazily the
		// next time PlaySound plays them.
		this.soundIds.Clear();
		this.soundIds.Add(soundName, AndroidNativeAudio.load(SoundsFolder + soundName.ToString() + ".mp3", false, null));
	}

	public void ReleasePool()
	{
		AndroidNativeAudio.releasePool();
	}

	private IEnumerator LoadSound(SoundName soundName)
	{
		WWW www = new WWW(soundsPath + soundName.ToString() + ".mp3");
		yield return www;
		soundClips.Add(soundName, www.GetAudioClip(false, false, AudioType.MPEG));
	}

	public IEnumerator DisableSoundsForATime(float duration)
	{
		// It restores the earlier value rather than forcing it on, and the method must be run with
		// StartCoroutine. If two calls overlap, the second one saves false, so sounds stay off
		// after both finish.
		bool wasSoundOn = Singleton<Settings>.Instance.data.isSoundOn;
		Singleton<Settings>.Instance.data.isSoundOn = false;
		yield return new WaitForSeconds(duration);
		Singleton<Settings>.Instance.data.isSoundOn = wasSoundOn;
	}
}
