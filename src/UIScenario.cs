/*
 * Shows the letter title, scenario title and a random tip for the current chapter, then requests
 * the game scene once three seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIScenario : MonoBehaviour
{

	public Text _textTitle1;
	public Text _textTitle2;
	public Text _textTip;
	public float _time;
	
	void Start ()
	{
		GameManager.Instance().SelectDefaultLanguage();
		
		// Integer division gives ten waves per chapter. _curWave 0 to 9 selects key suffix 1, and
		// 25 selects 3.
		int curLevel = GameManager.Instance()._curWave / 10 + 1;
		_textTitle1.text = LanguageManager.Instance.GetTextValue("LETTER" + curLevel);
		_textTitle2.text = LanguageManager.Instance.GetTextValue("SCENARIO_TITLE" + curLevel);
		_textTip.text = GameManager.Instance().GetRandomTip();
	}
	
	// Update is called once per frame
	void Update () {
	
		_time += Time.deltaTime;
		if( _time >= 3 )
			SceneManager.Instance().ChangeNextScene(SCENETYPE.GAME);
	}
}
