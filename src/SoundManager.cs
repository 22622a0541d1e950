/*
 * Central audio player with one looping music source and a growing pool of effect channels on an
 * object that survives scene loads, all driven through static methods. Awake registers the single
 * instance, so every playback call needs it to have run. PlaySound returns a channel index that
 * StopSound and GetChannelById accept later. The paused list records what PauseAll halted, so
 * resuming restarts only those, and the volume setters push master times group volume onto every
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

public enum SndType {

	SND_FX = 0,
	SND_MUSIC
}

public enum SndId
{
	SND_GUI_MOUSE_OVER	= 0,
	SND_GUI_MOUSE_CLICK,
	
	SND_SPLASH_BACKGROUND,
	SND_GAME_BACKGROUND,
	
	SND_FOCUS_MODE,
	SND_TURBO_IN,
	SND_TURBO_LOOP,
	SND_TURBO_RELEASE,
	
	SND_ROADRUNNER_ACCEL,
	SND_ROADRUNNER_MOCK,
	SND_ROADRUNNER_HORN,
	SND_ROADRUNNER_HALT,
	
	SND_ITEM_PICK_UP,
	SND_CHAIN_BROKEN,
	
	SND_COYOTE_ACCEL,
	SND_COYOTE_CRASHING_IRON,
	SND_COYOTE_CRASHING_TNT,
	SND_COYOTE_CRASHING_WOOD,
	SND_COYOTE_ON_SCREEN,
	SND_COYOTE_FINAL_CRASH,		// stopped by truck
	SND_COYOTE_ATTACKING,		// randomly
		
	SND_WIN_GAME,
	SND_SCORE_TITLE,
	
	SND_WIND,
	
	SND_TRUCK_HORN,
	
	// UI
	SND_COUNTDOWN,
	SND_GO,
	SND_LEVEL_UP,
}

public class SoundManager : MonoBehaviour
{
	// One clip per SndId, in the order of the enum.
	public AudioClip[] clips;

	/// <summary>
	/// The playback methods dereference this without a null check; only ApplyVolumes returns early
	/// when it is unset.
	/// </summary>
	private static SoundManager instance;
	private static float masterVolume = 1.0f;
	private static float fxVolume = 1.0f;
	private static float musicVolume = 1.0f;

	/// <summary>
	/// Channels are only ever appended, so an index returned by PlaySound stays valid.
	/// </summary>
	private List<AudioSource> channels = new List<AudioSource>();
	private List<AudioSource> paused = new List<AudioSource>();
	private AudioSource music;
	private bool musicPaused;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		music = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		music.loop = true;
		ApplyVolumes();
	}

	public static int PlaySound(Vector3 position, SndId id)
	{
		int channel = 0;
		// Reuses the first channel that is neither playing nor held paused; if every channel is
		// busy, a new source is appended.
		while(channel < instance.channels.Count && (instance.channels[channel].isPlaying || instance.paused.Contains(instance.channels[channel])))
		{
			channel++;
		}
		if(channel == instance.channels.Count)
		{
			instance.channels.Add((AudioSource)instance.gameObject.AddComponent(typeof(AudioSource)));
		}

		AudioSource source = instance.channels[channel];
		// Clips are indexed by the enum value, so the array must follow SndId order and cover
		// every id used.
		source.clip = instance.clips[(int)id];
		// the engine and turbo sounds loop until they are stopped
		source.loop = id == SndId.SND_ROADRUNNER_ACCEL || id == SndId.SND_COYOTE_ACCEL || id == SndId.SND_TURBO_LOOP;
		source.volume = masterVolume * fxVolume;
		source.Play();
		return channel;
	}

	public static void StopSound(int id)
	{
		instance.channels[id].Stop();
		// Dropping it from paused keeps PauseAll(false) from restarting a sound that was stopped.
		instance.paused.Remove(instance.channels[id]);
	}

	public static AudioSource GetChannelById(int id)
	{
		return instance.channels[id];
	}

	public static void PlayMusic(SndId id)
	{
		instance.music.clip = instance.clips[(int)id];
		instance.music.Play();
		instance.musicPaused = false;
	}

	public static void StopMusic()
	{
		instance.music.Stop();
		instance.musicPaused = false;
	}

	public static void PauseMusic(bool pause)
	{
		// Resumes only music this method paused, so music stopped by StopMusic stays silent.
		if(pause && instance.music.isPlaying)
		{
			instance.music.Pause();
			instance.musicPaused = true;
		}
		else if(!pause && instance.musicPaused)
		{
			instance.music.Play();
			instance.musicPaused = false;
		}
	}

	public static void PauseAll(bool pause)
	{
		PauseMusic(pause);
		if(pause)
		{
			foreach(AudioSource source in instance.channels)
			{
				if(source.isPlaying)
				{
					source.Pause();
					instance.paused.Add(source);
				}
			}
		}
		else
		{
			foreach(AudioSource source in instance.paused)
			{
				source.Play();
			}
			instance.paused.Clear();
		}
	}

	public static float MasterVolume
	{
		get { return masterVolume; }
		set { masterVolume = value; ApplyVolumes(); }
	}

	public static float FxVolume
	{
		get { return fxVolume; }
		set { fxVolume = value; ApplyVolumes(); }
	}

	public static float MusicVolume
	{
		get { return musicVolume; }
		set { musicVolume = value; ApplyVolumes(); }
	}

	private static void ApplyVolumes()
	{
		if(instance == null)
		{
			return;
		}
		foreach(AudioSource source in instance.channels)
		{
			source.volume = masterVolume * fxVolume;
		}
		// Example: master 0.5 and music 0.8 give a music volume of 0.4.
		instance.music.volume = masterVolume * musicVolume;
	}
}
