/*
 * Shows the GameManager party with one button per slot and keeps it in step with UIMercPanel.
 * Tapping a filled slot clears both the button and the party entry, then refreshes the mercenary
 * buttons; AddMerc writes only into an empty slot.
 */
using UnityEngine;

public class UIPartyPanel : MonoBehaviour {
	public UICharButton[] _slot;
	public UIMercPanel _panelMerc;

	// Use this for initialization
	void Start () {
		// Set Mercinfo
		int count = GameManager.Instance()._party.Length;
		UpgradeInfo tmInfo;
		for(int i = 0; i < count; i ++) {
			int idMerc = GameManager.Instance()._party[i];
			
			tmInfo = UpgradeManager.Instance().GetMercInfo(idMerc);
			if(tmInfo != null) {
				_slot[i].SetChar(idMerc, tmInfo._curLevel);
			}
		}
	}

	public void OnClickCharButton(int i_index) {
		if(_slot[i_index]._idChar >= 0) {
			_slot[i_index].SetChar(-1, -1);
			GameManager.Instance()._party[i_index] = -1;
		}
		// Runs even for an empty slot, re-enabling any mercenary whose party entry was just
		// cleared.
		_panelMerc.InitSlotButton();
	}

	public bool AddMerc(int i_slotNum, int i_id) {
		if(GameManager.Instance()._party[i_slotNum] >= 0) {
			return false;
		}
		GameManager.Instance()._party[i_slotNum] = i_id;
		
		UpgradeInfo tmInfo;
		tmInfo = UpgradeManager.Instance().GetMercInfo(i_id);
		if(tmInfo != null) {
			_slot[i_slotNum].SetChar(i_id, tmInfo._curLevel);
		}

		return true;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
