/*
 * Shows one character portrait button with its level and party state. SetChar fills or blanks the
 * portrait, and SetPartySlot then locks, dims and checks the button when the character holds a
 * party slot. Both set the portrait colour, so whichever runs later decides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharButton : MonoBehaviour {
	public int _idChar = -1;

	public int _partyslot = -1;

	public GameObject _levelBackObj;
	public Text _textLevel;
	public Image _imagePortrait;
	public GameObject _checkMark;

	// Use this for initialization
	void Start () {
	
	}

	public void SetChar(int i_id, int i_level) {
		_idChar = i_id;
		if(_idChar >= 0) {
			_levelBackObj.SetActive(true);
			// Levels are stored zero-based, so a stored 0 reads as "1".
			_textLevel.text = (i_level+1).ToString();
			_imagePortrait.color = Color.white;

			ObjInfo info = ObjManager.Instance().GetObjInfo(_idChar);
			if(info != null) {
				_imagePortrait.sprite = Resources.Load<Sprite>(info._iconPath);
			}
		} else {
			_levelBackObj.SetActive(false);
			_imagePortrait.sprite = null;
			_imagePortrait.color = new Color(0.3f, 0.3f, 0.3f, 1f);
		}
	}

	public bool IsInParty() {
		if(_partyslot < 0) {
			return false;
		}
		return true;
	}

	public void SetPartySlot(int i_slot) {
		_partyslot = i_slot;
		Button btn = GetComponent<Button>();
		btn.interactable = (_partyslot < 0) ? true : false;
		_imagePortrait.color = btn.interactable ? Color.white : new Color(0.3f, 0.3f, 0.3f, 1f);
		_checkMark.SetActive(btn.interactable == true ? false : true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
