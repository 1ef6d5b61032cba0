/*
 * Plays looping background music on one AudioSource through a lazily created singleton that
 * survives scene loads; Awake loads the clips indexed by BGM_SOUND value, and the remembered index
 * keeps a repeated request from restarting the track.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class BGMSoundManager : MonoBehaviour
{
	public enum BGM_SOUND
	{
		CITY,
		BATTLE
	}
	private static BGMSoundManager _Instance;
	private AudioSource Audio;
	private AudioClip Effect_sound;
	public AudioClip[] bgmClipList;
	public AudioSource bgmSource;

	private int _sndIdx;
	private bool _isPlaying;


	public static BGMSoundManager GetInstance()
	{
		if( _Instance == null )
		{
			GameObject obj = new GameObject( "BGMSoundManager" );
			_Instance = obj.AddComponent( typeof ( BGMSoundManager ) ) as BGMSoundManager;
			DontDestroyOnLoad( _Instance );
		}
		return _Instance;
	}

	public void PlayBGMSound( BGM_SOUND type )
	{
		if( GameConfig.GetInstance().Sound == false )
			return;

		// Calling PlayBGMSound(CITY) twice leaves the music running untouched; the index -1, set
		// in Awake and StopBGMSound, matches no track, so the next request always plays.
		if( _sndIdx != (int)type )
		{
			_isPlaying = true;
			
			_sndIdx = (int)type;
			bgmSource.clip = bgmClipList[(int)type];
			bgmSource.loop = true;
			bgmSource.volume = 0.3f;
			bgmSource.Play();
		}
	}

	public void StopBGMSound()
	{
		_isPlaying = false;

		_sndIdx = -1;
		bgmSource.volume = 0;
		bgmSource.Stop();
		bgmSource.clip = null;
	}

	void Awake()
	{
		_sndIdx = -1;

		bgmSource = gameObject.GetComponent<AudioSource>();
		bgmSource.playOnAwake = false;

		bgmClipList = new AudioClip[8];
		bgmClipList[0] = (AudioClip)Resources.Load("Sound/city_bgm");
		bgmClipList[1] = (AudioClip)Resources.Load("Sound/battle_bgm");
	}

	void Update()
	{

	}
}//end of class
