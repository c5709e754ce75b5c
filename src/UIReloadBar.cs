/*
 * Shows one skill's reload progress as a slider and a row of bullet icons, and hides itself when
 * the reload ends or no skill is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReloadBar : MonoBehaviour {

	public Slider			_slider;
	public GameObject[]		_bullet;

	private float			_time = 0;
	private float			_timeMax;
	private Skill			_curSkill;

	// Use this for initialization
	void Start () {
	
	}

	public void StartReload( Skill i_skill )
	{
		this.gameObject.SetActive( true );
		_slider.value = 0;

		_curSkill = i_skill;

		// Clears the icons here because Update only turns them on, so they stay lit until the next
		// reload.
		for( int i = 0; i < _bullet.Length; i++ ){
			_bullet[i].SetActive( false );
		}

		SoundManager.Instance().playSound ("Sound/FXSnd_generic_reload");
	}

	// Update is called once per frame
	void Update () {
		if( _curSkill == null ){
			this.gameObject.SetActive( false );
			return;
		}

		float ratio = 1 - (_curSkill._reloadtime / _curSkill._info._reloadtime );
		// Scales progress to 18 icons: half progress gives 9, and full progress gives 18.9, capped
		// at 18. _bullet needs at least 18 entries.
		int size = (int)(18.9f * ratio);
		if( size > 18 ){
			size = 18;
		}
		for( int i = 0; i < size; i++ ){
			_bullet[i].SetActive( true );		
		}

		_slider.value = ratio;

		if( !_curSkill._isReloading ){
			this.gameObject.SetActive( false );
		}
	}
}
