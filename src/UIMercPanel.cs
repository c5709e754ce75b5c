/*
 * Fills the hired-mercenary list from GameData, and a tap moves a mercenary into the first free
 * GameManager party slot through UIPartyPanel. Mercenaries with a negative id or no upgrade info
 * are skipped, so button indices are packed and differ from list indices. Start and InitSlotButton
 * use the same filter to keep them aligned. Unused buttons are hidden, and a warning shows when
 * none are filled.
 */
using UnityEngine;

public class UIMercPanel : MonoBehaviour {
	public UICharButton[] _slot;
	public UIPartyPanel _panelParty;
	public GameObject _panelWarning;

	// Use this for initialization
	void Start () {
		int childCount = transform.childCount;
		_slot = new UICharButton[childCount];
		for(int i = 0; i < childCount; i ++) {
			GameObject child = transform.GetChild(i).gameObject;
			_slot[i] = child.GetComponent<UICharButton>();
		}

		// Set Mercinfo
		int count = GameData.Instance()._listMerc.Count;
		UpgradeInfo tmInfo;
		int curSlot = 0;
		for(int i = 0; i < count; i ++) {
			int idMerc = GameData.Instance()._listMerc[i];

			tmInfo = UpgradeManager.Instance().GetMercInfo(idMerc);
			if(tmInfo != null && idMerc >= 0) {
				_slot[curSlot].SetChar(idMerc, tmInfo._curLevel);
				curSlot ++;
			}
		}

		for(int i = curSlot; i < childCount; i ++) {
			_slot[i].SetChar(-1, -1);
			_slot[i].gameObject.SetActive(false);
		}
		
		// Runs after SetChar so the party lock and grey tint win over SetChar's white portrait.
		InitSlotButton();

		_panelWarning.SetActive(curSlot <= 0 ? true : false);
	}
	
	public void InitSlotButton() {
		int count = GameData.Instance()._listMerc.Count;
		int curSlot = 0;
		for(int i = 0; i < count; i ++) {
			int idMerc = GameData.Instance()._listMerc[i];

			if(idMerc >= 0 && UpgradeManager.Instance().GetMercInfo(idMerc) != null) {
				int partySlot = IsInParty(idMerc);
				_slot[curSlot].SetPartySlot(partySlot);
				curSlot ++;
			}
		}
	}

	/// <summary>
	/// Returns the party slot holding this id, or -1; with party [3, -1, 7], id 7 gives 2.
	/// </summary>
	int IsInParty(int i_id) {
		int max = GameManager.Instance()._party.Length;
		for(int i = 0; i < max; i ++) {
			if(GameManager.Instance()._party[i] == i_id) {
				return i;
			}
		}
		return -1;
	}

	int GetEmptyPartySlot() {
		int max = GameManager.Instance()._party.Length;
		for(int i = 0; i < max; i ++) {
			if(GameManager.Instance()._party[i] < 0) {
				return i;
			}
		}
		return -1;
	}

	public void OnClickCharButton(int i_index) {
		// Tapping a mercenary already in the party does nothing; removal goes through
		// UIPartyPanel.
		if(_slot[i_index].IsInParty()) { return; }

		if(GameData.Instance()._listMerc.Count <= i_index) {
			Debug.Log("Wrong Slot Number");
			return;
		}

		int idChar = _slot[i_index]._idChar;
		if(idChar < 0 ) {
			Debug.Log("Wrong Merc ID");
			return;
		}

		int emptySlot = GetEmptyPartySlot();
		if(emptySlot < 0) {
			Debug.Log("All Slot full");
			return;
		}

		if(_panelParty.AddMerc(emptySlot, idChar)) {
			_slot[i_index].SetPartySlot(emptySlot);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
