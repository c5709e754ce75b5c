/*
 * Shows one skill on a button in one of two modes. PLAY shows the slot number and a reload fill,
 * and slides the icon back after an arrow swap. SHOP shows the item's charge count and cooldown
 * fill, and disables the button when no charges remain. SetSkill fills the button once, and Update
 * refreshes it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillButton : MonoBehaviour {
	public Image			_imageIcon;
	public Image			_imageCoolTime;

	public Skill			_skill;

	public Image			_imageNumberBack;
	public Sprite			_spriteNumberOn;
	public Sprite			_spriteNumberOff;

	public Text				_textCount;
	public SKILLBUTTONTYPE	_type;


	// Use this for initialization
	void Start () {
	}

	public void SetSkill( Skill i_skill, int i_index )
	{
		_skill = i_skill;

		// The icon is loaded from Resources by the skill's sprite path. A null skill clears it.
		_imageIcon.sprite = _skill != null ? Resources.Load <Sprite>(_skill._info._strUISprite) : null;
		switch( _type ){
		case SKILLBUTTONTYPE.PLAY:
			if( _textCount != null ){
				// Shows a slot number that starts at one, e.g. index 0 shows "1".
				_textCount.text = (i_index+1).ToString();
			}
			break;
		case SKILLBUTTONTYPE.SHOP:
			if( _textCount != null ){
				_textCount.text = _skill != null ? _skill._count.ToString() : string.Empty;
				if( _skill == null || _skill._count <= 0 ){
					_textCount.gameObject.SetActive( false );
					_imageIcon.gameObject.SetActive( false );
				}
			}
			if( _imageNumberBack != null ){
				_imageNumberBack.sprite = (_skill != null && _skill._count > 0) ? _spriteNumberOn : _spriteNumberOff;
			}
			// An empty slot or an item with zero count makes the button unclickable. This needs a
			// Button component on the same object.
			if( _skill == null || _skill._count <= 0 ){
				Button bt = GetComponent< Button >();
				bt.interactable = false;
			}
			break;
		}
	}

	public void OnClickArrow( bool i_isLeft )
	{
		Vector3 pos = _imageIcon.transform.localPosition;
		// Offsets the icon by 100 units to one side. In PLAY mode, Update slides it back toward 0.
		pos.x = i_isLeft ? -100 : 100;
		_imageIcon.transform.localPosition = pos;
	}

	// Update is called once per frame
	void Update () {
		if (_skill == null) {
			return;
		}

		switch( _type ){
		case SKILLBUTTONTYPE.PLAY:
			if( _skill._isReloading ){
				// The fill shrinks as the remaining reload time falls, e.g. 1.5 of 3 seconds gives
				// 0.5.
				_imageCoolTime.fillAmount = _skill._reloadtime / _skill._info._reloadtime;
			}
			else{
				_imageCoolTime.fillAmount = 0;
			}
			Vector3 pos = _imageIcon.transform.localPosition;
			// Halves the offset on each frame: 100, 50, 25.
			pos.x += 0.5f * (0 - pos.x);
			_imageIcon.transform.localPosition = pos;

			break;
		case SKILLBUTTONTYPE.SHOP:
			if( _skill._count <= 0 ){
				// With no charges left, the button is fully covered.
				_imageCoolTime.fillAmount = 1;
			}
			else{
				if( _skill._cooltime > 0 ){
					_imageCoolTime.fillAmount = _skill._cooltime / _skill._info._cooltime;
				}
				else{
					_imageCoolTime.fillAmount = 0;
				}
			}

			if( _textCount != null ){
				_textCount.text = _skill._count.ToString();
			}
			break;
		}
	}
}
