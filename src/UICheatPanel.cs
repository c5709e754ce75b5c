/*
 * Test-mode-only debug panel whose buttons wipe and rebuild the save, add 100 crystals, or toggle
 * GameManager's limit check.
 */
using UnityEngine;

public class UICheatPanel : MonoBehaviour {

	public UIShop _shop;

	public UICheatPanel() {

	}

	// Use this for initialization
	private void Start () {
		// Without a VersionInfo instance the panel keeps its scene visibility.
		if(VersionInfo.Instance()!=null) {
			gameObject.SetActive(VersionInfo.Instance()._testmode);
		}
	}

	public void OnClickResetSave() {

		PlayerPrefs.DeleteAll();

		GameData.Instance().InitGameData();
		GameData.Instance()._isPurchageCrystal = false;
		GameData.Instance()._isFirstPlay = true;
		
		UpgradeManager.Instance().Reset();
		
		// Saving last persists the reinitialised data and the overridden flags after PlayerPrefs
		// was wiped.
		GameData.Instance().Save();
	}

	public void OnClickChargeCrystal() {
		GameData.Instance()._curCrystal += 100;
		GameData.Instance().Save();
	}

	public void OnClickDeleteLimit() {

		GameManager.Instance()._isCheckLimit = GameManager.Instance()._isCheckLimit?false:true;

		// Reselecting NONE makes the shop reapply its mode after the toggle.
		_shop._type = UPGRADETYPE.NONE;
		_shop.SelectMode(_shop._type);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
