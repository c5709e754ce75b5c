/*
 * Pools SoundObjects for one-shot effects and keeps one looping object for background music. Init
 * pre-creates ten pooled objects, one per frame, and then the BGM object. playSound takes a pooled
 * object, activates it and plays a clip, and each SoundObject returns itself through DeAllocate
 * when finished. playBGMSound only records the path, and Update starts it once the BGM object
 * exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager  : MonoBehaviour {
	private static SoundManager _instance;
	public List<SoundObject>	_listSound = new List<SoundObject>();
	public Queue<SoundObject>	_queSound = new Queue<SoundObject>();
	public bool		_isBGMPlaying = false;

	public GameObject	_prefSountObject = null;

	public float		_volumeEffect = 0.5f;
	public float		_volumeBGM = 0.5f;
	public SoundObject	_soundBGM = null;
	public string		_bgmPath;
	private bool _isPlayBGM = false;
	
	void Awake()
	{
		_instance = this;
		_isPlayBGM = false;
		StartCoroutine(Init());
	}

	public static SoundManager Instance()
	{
		return _instance;
	}

	IEnumerator Init()
	{
		for(int i=0;i<10;i++)
		{
			yield return new WaitForEndOfFrame();
			_queSound.Enqueue(CreateNew());
		}
		yield return new WaitForEndOfFrame();

		_soundBGM = CreateNew();
		_soundBGM.SetBGM(true);
		_soundBGM.SetVolume(_volumeBGM);
	}

	SoundObject CreateNew()
	{
		GameObject o = Instantiate(_prefSountObject);
		// Named from the count before adding, so the first is Sound_0. The BGM object is also
		// added to _listSound.
		o.name = "Sound_" + (_listSound.Count);

		o.transform.SetParent(transform);
		o.gameObject.SetActive(false);
		
		SoundObject sound = o.GetComponent<SoundObject>();
		sound.SetVolume(_volumeEffect);
		_listSound.Add(sound);
		return sound;
	}

	public SoundObject Allocate()
	{
		SoundObject sound = null;
		// An empty queue, as before Init has filled it, is covered by creating a new object on
		// demand.
		if( _queSound.Count > 0 ) sound = _queSound.Dequeue();
		if(sound == null)
		{
			sound = CreateNew();
		}

		sound.gameObject.SetActive(true);

		return sound;
	}

	public void DeAllocate(SoundObject i_sound)
	{
		_queSound.Enqueue(i_sound);
		
		i_sound.gameObject.SetActive(false);
	}

	public SoundObject Create()
	{
		SoundObject sound = Allocate();
		if(sound == null) return null;
		
		return sound;
	}

	// Use this for initialization
	void Start () {
	}
	
	public void playUIClickSound()
	{
		playSound("Sound/FXSnd_Click02");
	}

	public void playBGMSound(string i_strFilePath)
	{
		// Asking again for the path already recorded does nothing, so the track is not restarted.
		if(_bgmPath == i_strFilePath) return;
		_bgmPath = i_strFilePath;
		_isPlayBGM = true;
	}

	public void playSound(string i_strFilePath)
	{
		SoundObject sound = Create();
		sound.Play(i_strFilePath);
	}

	// Update is called once per frame
	void Update () {
		if( _isPlayBGM )
		{
			if( _soundBGM != null )
			{
				_isPlayBGM = false;
				_soundBGM.Play(_bgmPath);
			}
		}
	}
}
