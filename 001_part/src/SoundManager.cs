using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects: one source for the music, one for the looping effect
/// (the run) and one for one-shot effects. Sound types count from 1; a type of 0 means no sound.
/// Muting is left to the camera's AudioListener.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static int TYPE_BUTTON = 1;
	public static int TYPE_BUTTON_BUY = 2;
	public static int TYPE_BUTTON_START = 3;
	public static int TYPE_ANIM_VAULT = 4;
	public static int TYPE_ANIM_CAT_LEAP = 5;
	public static int TYPE_ANIM_JUMP = 6;
	public static int TYPE_ANIM_KICK_TRICK = 7;
	public static int TYPE_ANIM_SOMERSAULT = 8;
	public static int TYPE_ANIM_TIC_TAC = 9;
	public static int TYPE_ANIM_VERTICAL_RUN = 10;
	public static int TYPE_ANIM_WALL_RUN = 11;
	public static int TYPE_CHAR_FALL = 12;
	public static int TYPE_CHAR_HIT = 13;
	public static int TYPE_CHAR_HIT_FEMALE = 14;
	public static int TYPE_CHAR_HIT_MALE = 15;
	public static int TYPE_CHAR_RUN = 16;
	public static int TYPE_DAY = 17;
	public static int TYPE_EFFECT_COUNT_DOWN = 18;
	public static int TYPE_GET_ITEM_COINS = 19;
	public static int TYPE_GET_ITEM_COINS_BAGS = 20;
	public static int TYPE_GET_ITEM_HP = 21;
	public static int TYPE_GET_ITEM_SP = 22;
	public static int TYPE_LOSE = 23;
	public static int TYPE_VEHICLE = 24;
	public static int TYPE_WIN = 25;
	
	public static int TYPE_COUNT = 25;
	
	/// <summary>
	/// The clip of sound type t is element t-1.
	/// </summary>
	public AudioClip[] mySoundClip = new AudioClip[TYPE_COUNT];
	public AudioClip myTitleMusic;
	public AudioClip myGameMusic;
	
	public AudioSource myMusicSource;
	public AudioSource myLoopEffectSource;
	public AudioSource myEffectSource;
	
	public int myCurrLoopEffect;
	public bool myMusicPaused;
	
	public void initSource()
	{
		myMusicSource = (AudioSource)gameObject.AddComponent("AudioSource");
		myMusicSource.loop = true;
		myLoopEffectSource = (AudioSource)gameObject.AddComponent("AudioSource");
		myLoopEffectSource.loop = true;
		myEffectSource = (AudioSource)gameObject.AddComponent("AudioSource");
	}
	
	public void playSound(int type)
	{
		if (type > 0)
		{
			myEffectSource.PlayOneShot(mySoundClip[type - 1]);
		}
	}
	
	public void playEffectLoopSound(int type)
	{
		myCurrLoopEffect = type;
		myLoopEffectSource.clip = mySoundClip[type - 1];
		myLoopEffectSource.Play();
	}
	
	public void stopEffectLoopSound()
	{
		myCurrLoopEffect = 0;
		myLoopEffectSource.Stop();
	}
	
	public void playTitleMusic()
	{
		playMusic(myTitleMusic);
	}
	
	public void playGameMusic()
	{
		playMusic(myGameMusic);
	}
	
	void playMusic(AudioClip clip)
	{
		myMusicPaused = false;
		myMusicSource.clip = clip;
		myMusicSource.Play();
	}
	
	/// <summary>
	/// Only music that is playing can be paused, and only paused music resumes.
	/// </summary>
	public void pauseMusic()
	{
		if (myMusicSource.isPlaying)
		{
			myMusicSource.Pause();
			myMusicPaused = true;
		}
	}
	
	public void resumeMusic()
	{
		if (myMusicPaused)
		{
			myMusicPaused = false;
			myMusicSource.Play();
		}
	}
	
	public void stopMusic()
	{
		myMusicPaused = false;
		myMusicSource.Stop();
	}
	
	public void stopAllSound()
	{
		stopMusic();
		stopEffectLoopSound();
		myEffectSource.Stop();
	}
}
