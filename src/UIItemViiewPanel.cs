/*
 * Shows one skill-item slot: the icon is resolved once from the slot's skill id, and each time the
 * item count changes the count text drops and the panel pops, then both ease back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemViiewPanel : MonoBehaviour {
	
	public int _slotNum;

	public int _count;

	public int _idSkill;

	public Image _imageIcon;

	public Text _textCount;

	bool _isInit;

	float _scaleView = 1.0f;

	// Use this for initialization
	void Start () {	

	}
	
	// Update is called once per frame
	void Update () {

		if(SkillManager.Instance()==null) {
			return;
		}

		Item item = GameData.Instance()._itemSkill[_slotNum];

		if(!_isInit) {

			// An empty slot gives -1, and the icon is set only if SkillManager knows the id.
			_idSkill = (item!=null?item._idSkill:-1);

			SkillInfo info = SkillManager.Instance().Get(_idSkill);
			if(info!=null) {
				_imageIcon.sprite = Resources.Load<Sprite>(info._strUISprite);
			}
		
			_isInit = true;
		}


		int count = (item!=null?item._count:0);

		if(_count != count) {
			_count = count;
			_textCount.text = _count.ToString();
			Vector3 p = _textCount.transform.localPosition;
			p.y = -100;
			_textCount.transform.localPosition = p;
			_scaleView = 1.2f;
		}

		// Eases 20% per frame toward 1: 1.2, 1.16, 1.128.
		_scaleView += 0.2f*(1-_scaleView);

		transform.localScale = new Vector3(_scaleView,_scaleView);

		Vector3 tp = _textCount.transform.localPosition;
		tp.y += 0.2f*(-8-tp.y);
		_textCount.transform.localPosition = tp;
	}
}
