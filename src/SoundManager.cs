/*
 * Singleton that plays a background track per scene and one-shot effects, with volumes read from
 * and saved to UserInstanse. Start waits 0.1 s and asks RechargeInstanse whether music may play.
 * It then starts the scene track and applies the saved volumes, zeroing both for the session when
 * music is not allowed. Win and lose effects mute the track, and the start effect restores it four
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	private static SoundManager mInstance = null;
	public static SoundManager Instance{
		get{
			return mInstance;
		}
	}

	private AudioSource myAudioSource ;

	public AudioClip[] allGdAudioClips;
	
	public AudioClip[] audioClips;

	private float musicVolume = 1.0f;
		
	private float audioVolume = 1.0f;
	
	void Awake()
	{
		mInstance = this;
		myAudioSource = GetComponent<AudioSource>();
	}


	// Use this for initialization
	void  Start (){
	StartCoroutine(PrepareSoundInfo());
	}

	private IEnumerator PrepareSoundInfo()
	{
		yield return new WaitForSeconds(.1f); 

		bool musicIsCanPlay = RechargeInstanse.GetInstance().isCanPlayMusic();
		
		PlayCurrentSceneGroundMusic();
		
		
		ReadVolume();
		if(!musicIsCanPlay)
		{
			// Only the fields are zeroed; nothing is written to UserInstanse, so the stored
			// volumes stay as they were.
			audioVolume = 0;
			musicVolume = 0;
		}
		BlowUpVolume();

		yield return null;
	}

	/// <summary>
	/// 播放背景音乐
	/// </summary>
	private void PlayCurrentSceneGroundMusic()
	{
		int levelNum  = Application.loadedLevel ;
		// The track is indexed by scene build index; a scene beyond the array falls back to clip
		// 0, so with 3 clips scene 5 plays clip 0.
		if(levelNum >= allGdAudioClips.Length)
		{
			levelNum = 0 ;
		}

		myAudioSource.clip = allGdAudioClips[levelNum];
		myAudioSource.Play();

	}

	public void ShrinkVolume()
	{
		// Sets only the source volume; musicVolume keeps the level that BlowUpVolume restores.
		myAudioSource.volume = 0 ;
	}

	public void BlowUpVolume()
	{
		myAudioSource.volume = musicVolume ;
	}

	/// <summary>
	/// 切换背景 一般是返回主菜单
	/// </summary>
	public void SwitchGroundMusic()
	{
		int levelNum  = Application.loadedLevel ;
		if(levelNum >= allGdAudioClips.Length)
		{
			levelNum = 0 ;
		}

		// Restarts only when the clip differs, so a scene sharing the current track keeps it
		// playing without a restart.
		if(myAudioSource.clip != allGdAudioClips[levelNum])
		{
			myAudioSource.clip = allGdAudioClips[levelNum];
			myAudioSource.volume = musicVolume;
			myAudioSource.Play();
		}
		
	}

	/// <summary>
	/// 播放具体音效
	/// </summary>
	/// <param name="type">Type.</param>
	public void PlayKindAudio(AUDIO_TYPE type)
	{
		int typeNum = (int)type ;
        // Enum values beyond the array play nothing, but the mute or restore below still applies.
        if (typeNum < audioClips.Length)
        {
            AudioSource.PlayClipAtPoint(audioClips[typeNum], Vector3.zero, audioVolume);
        }

		if(type == AUDIO_TYPE.WIN_TYPE || type == AUDIO_TYPE.LOSE_TYPE)
		{
			ShrinkVolume();
		}else if( type == AUDIO_TYPE.START_TYPE)
		{
			StartCoroutine(RestoreBackGroundMusic());
		}
	}

	private IEnumerator RestoreBackGroundMusic()
	{
		yield return new WaitForSeconds(4.0f);

		BlowUpVolume();
	}



	private void ReadVolume()
	{
		this.musicVolume = UserInstanse.GetInstance().GetMusicVolume();
		this.audioVolume = UserInstanse.GetInstance().GetAudioVolume();
	}
	
	public float GetMusicVolume()
	{
		return musicVolume;
	}

	public float GetAudioVolume()
	{
		return audioVolume;
	}

	public void ChangeMusicVolume(float volume)
	{
		this.musicVolume = volume ;
		BlowUpVolume();
		UserInstanse.GetInstance().SetMusicVolume(musicVolume);
	}

	public void ChangeAudioVolume(float volume)
	{
		// Not applied to sounds already playing; it only affects later PlayKindAudio calls.
		audioVolume = volume ;
		UserInstanse.GetInstance().SetAudioVolume(audioVolume);
	}
}
