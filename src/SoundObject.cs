/*
 * Wraps one AudioSource that either loops background music or plays a single clip and then returns
 * itself to SoundManager's pool.
 */
using UnityEngine;

public class SoundObject : MonoBehaviour {
	public AudioSource	_source;
	public bool			_isBGM = false;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetBGM(bool i_isBGM)
	{
		_isBGM = i_isBGM;
		_source.loop = _isBGM;
		gameObject.SetActive( i_isBGM );
	}

	public void SetVolume(float i_volume)
	{
		_source.volume = i_volume;
	}

	public void Play(string i_strFileName)
	{
		if(i_strFileName == "0") return;

		AudioClip clip = Resources.Load(i_strFileName) as AudioClip;
		if(clip == null) return;
		_source.clip = clip;
		_source.Play();
	}

	// Update is called once per frame
	void Update () {
		// This also fires when Play returned without setting a clip, which frees the object on its
		// next Update.
		if( _isBGM == false)
		{
			if( _source.isPlaying == false )
			{
				SoundManager.Instance().DeAllocate(this);
			}
		}
	}
}
