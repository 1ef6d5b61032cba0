/*
 * Plays one-shot or looping sound effects through a lazily created singleton that survives scene
 * loads, using the AudioSource that RequireComponent adds alongside it. Awake fills a clip list
 * whose slots follow the EFFECT_SOUND order, so the enum value picks the clip directly.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class EffectSoundManager : MonoBehaviour
{
	public enum EFFECT_SOUND
	{
		ALARM_1,
		ALARM_2,
		BATTLE_RESULT,
		BTN_1,
		BTN_2,
		NORMAL_ATTACK,
		SKILL
	}

	private static EffectSoundManager _Instance;

	public AudioClip[] effClipList;
	public AudioSource effSource;


	public static EffectSoundManager GetInstance()
	{
		if( _Instance == null )
		{
			GameObject obj = new GameObject( "EffectSoundManager" );
			_Instance = obj.AddComponent( typeof ( EffectSoundManager ) ) as EffectSoundManager;
			DontDestroyOnLoad( _Instance );
		}
		return _Instance;
	}


	public void PlayEffectSound( EFFECT_SOUND type, bool loop = false )
	{
		if( GameConfig.GetInstance().Sound == false )
			return;

		// All effects share one AudioSource, so starting a new effect replaces the clip and cuts
		// off any effect still playing, including a looping one.
		effSource.clip = effClipList[(int)type];
		effSource.loop = loop;
		effSource.volume = 0.5f;
		effSource.Play();
	}

	void Awake()
	{
		effSource = gameObject.GetComponent<AudioSource>();

		effClipList = new AudioClip[8];
		effClipList[0] = (AudioClip)Resources.Load("Sound/alarm1");
		effClipList[1] = (AudioClip)Resources.Load("Sound/alarm2");
		effClipList[2] = (AudioClip)Resources.Load("Sound/battleResult");
		effClipList[3] = (AudioClip)Resources.Load("Sound/btn1");
		effClipList[4] = (AudioClip)Resources.Load("Sound/btn2");
		effClipList[5] = (AudioClip)Resources.Load("Sound/normalAtt");
		effClipList[6] = (AudioClip)Resources.Load("Sound/skill");
	}

	void Destroy()
	{
		effSource = null;
		Resources.UnloadUnusedAssets();
	}
}//end of class
