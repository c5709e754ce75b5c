/*
 * Squad screen before a mission: it shows the area and wave label and moves to the mission,
 * scenario or shop scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISquad : MonoBehaviour {
	public Text _textAreaName;

	void Start () {
		GameManager.Instance ();
		int waveNum = GameManager.Instance()._curWave;
		// Ten waves make one area, and both numbers are shown from 1: wave 23 gives key AREA3 and
		// the label "<area text> - 24".
		int area = waveNum / 10;
		string textKey = "AREA" + (area+1);
		string textValue = SmartLocalization.LanguageManager.Instance.GetTextValue (textKey);
		_textAreaName.text = textValue+" - "+ (waveNum+1);

		GameManager.Instance().SelectDefaultLanguage();
	}

	public void OnClickBack() {
		SceneManager.Instance().ChangeNextScene (SCENETYPE.MISSION);
		SoundManager.Instance().playUIClickSound();
	}
	public void OnClickGameStart() {
		SceneManager.Instance().ChangeNextScene (SCENETYPE.SCENARIO);
		SoundManager.Instance().playUIClickSound();
	}
	public void OnClickShop() {
		// UIShop.Start reads this value to pick its opening tab.
		GameManager.Instance()._typeUpgrade = UPGRADETYPE.MERC; // 용병 고용 창으로 바로 넘어 가도록 하게 설정
		SceneManager.Instance().ChangeNextScene (SCENETYPE.SHOP);
		SoundManager.Instance().playUIClickSound();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape returns to the mission scene, the same as the back button.
		if(Input.GetKeyDown(KeyCode.Escape) == true) {
			SceneManager.Instance().ChangeNextScene (SCENETYPE.MISSION);
		}
	}
	
}
