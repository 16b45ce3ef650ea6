/*
 * Plays in-game and in-store music on two AudioSources, reachable through the instance set in
 * Awake. OnPauseGame and OnUnpauseGame match the messages PauseControl broadcasts, and unpausing
 * goes through StartGameMusic, which reapplies GameOptions before playing. UpdateAudioPreferences
 * mutes or unmutes sound effects through AudioListener.volume and pauses or plays the AudioSource
 * of a GameObject named Music, if one exists.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
	public static MusicControl instance;
	
	public AudioClip arcadeMusic;
	public AudioClip survivalMusic;
	public AudioSource GameMusicAudioSource;
	public AudioSource IngameStoreMusicAudioSource;
	public float loopDelay = 2.0f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		GameMusicAudioSource.clip = survivalMusic;
		GameMusicAudioSource.loop = true;
		// Ignoring listener volume keeps the music audible when sound effects are turned off
		// through AudioListener.volume.
		GameMusicAudioSource.ignoreListenerVolume = true;
		IngameStoreMusicAudioSource.ignoreListenerVolume = true;
	}

	public void OnPauseGame()
	{
		GameMusicAudioSource.Pause();
	}

	public void OnUnpauseGame()
	{
		StartGameMusic();
	}

	public void StartIngameStoreMusic()
	{
		if(GameOptions.Get().MusicEnabled && !IngameStoreMusicAudioSource.isPlaying)
		{
			IngameStoreMusicAudioSource.Play();
		}
	}

	public void StopIngameStoreMusic()
	{
		if(IngameStoreMusicAudioSource.isPlaying)
		{
			IngameStoreMusicAudioSource.Stop();
		}
	}

	public static void UpdateAudioPreferences()
	{
		GameOptions gameOptions = GameOptions.Get();

		AudioListener.volume = gameOptions.SoundfxEnabled ? 1 : 0;

		//Audio Music - Of the music does not exists
		GameObject musicHandler = GameObject.Find("Music");
		if(musicHandler != null)
		{
			AudioSource musicAudioSource = musicHandler.GetComponent<AudioSource>();
			musicAudioSource.ignoreListenerVolume = true;
			if(!gameOptions.MusicEnabled)
			{
				musicAudioSource.Pause();
			}
			else
			{
				musicAudioSource.Play();
			}
		}
	}

	public void StartGameMusic()
	{
		UpdateAudioPreferences();
		if(GameOptions.Get().MusicEnabled && !GameMusicAudioSource.isPlaying)
		{
			GameMusicAudioSource.Play();
		}
	}
}
