/*
 * Shows the end-of-mission screen. Start fills in the rewards, kills, play time, mission labels
 * and a tip from GameManager and GameData. Update then runs a timed sequence: it fades the
 * backdrop in over 1.2 seconds, shows the win or lose panel for three seconds while darkening it,
 * then swaps to the result panel. Every button resets timeScale to 1 and calls ClearGame before it
 * changes scene.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIResultPanel : MonoBehaviour {
	public GameObject			_panelWin;
	public GameObject			_panelLose;
	public GameObject			_panelResult;
	public Image				_imageBack;
	public Text					_textTitle;
	public Text					_textTip;
	public Text					_textCurMission;
	public Text					_textNextMission;
	public Button				_nextButton;

	private float				timeBlack = 0;
	private float				timeMark = 0;
	private float				timeResultOpen = 0;			// 3초후 결과 패널을 보여줌

	public Text[]				_textValue;
	private bool				_isWin = false;

	// Use this for initialization
	void Start () {
		_isWin = GameManager.Instance()._isWin;

		string str = _isWin ? "WIN" : "LOSE";
		_textTitle.text = LanguageManager.Instance.GetTextValue( str );
		Debug.Log( "ResultPanel : " + str );
		// Only a win before the last mission unlocks the next-mission button.
		_nextButton.interactable = GameManager.Instance()._isWin && GameManager.Instance()._curWave < 49;

		timeBlack = 1.2f;
		timeResultOpen = 0;

		int mode = (int)GameManager.Instance()._curLevel;
		bool isFirst = GameManager.Instance ()._isFirstClear;
		bool isPrevClear = GameData.Instance()._isClear[ (int)GameManager.Instance()._curLevel ];
		WaveInfo wave = WaveManager.Instance().Get( GameManager.Instance()._curWave );
		// First-clear gold needs a win on a first clear. Normal gold needs a win on a level that
		// GameData has not marked cleared. Both come from the wave's per-mode arrays, indexed by
		// the current level. Example: a first win with goldFirst 100, gold 50 and 30 earned in
		// game totals 180.
		int moneyFirst = (isFirst && _isWin) ? wave._goldFirst[mode] : 0;
		int moneyNormal = (_isWin && !isPrevClear) ? wave._gold[mode] : 0;
		int moneyIngame = GameManager.Instance()._moneyInGame;
		int moneyTotal = moneyFirst + moneyNormal + moneyIngame;	

		_textValue[0].text = moneyFirst.ToString();
		_textValue[1].text = moneyNormal.ToString();
		_textValue[2].text = moneyIngame.ToString();	// 인게임 총 획득 보상
		_textValue[3].text = moneyTotal.ToString();

		_textValue[4].text = GameManager.Instance()._curKillCount.ToString();
		float floatTime = GameManager.Instance()._timeInGame;
		int timeHour = (int)(floatTime / 3600);
		// Hours are subtracted but not shown, and nothing is zero-padded, so 125.7 seconds shows
		// "2 : 5".
		floatTime -= 3600 * timeHour;
		int timeMinute = (int)(floatTime / 60);
		floatTime -= 60 * timeMinute;
		int timeSecond = (int)floatTime;
		_textValue[5].text = timeMinute + " : " + timeSecond;

		string mission = SmartLocalization.LanguageManager.Instance.GetTextValue( "MISSION" );
		string ending = SmartLocalization.LanguageManager.Instance.GetTextValue( "ENDING" );
		// _curWave counts from zero, so the current mission shows +1 and the next one +2. From
		// wave 49 on, the next label uses the ENDING text.
		_textCurMission.text = mission + " " + (GameManager.Instance()._curWave+1);
                                    
        string wavestring = GameManager.Instance()._curWave < 49 ? (GameManager.Instance()._curWave+2).ToString() : ending;

		_textNextMission.text = mission + " " + wavestring;
		_textTip.text = GameManager.Instance().GetRandomTip();
	}

	// 상점 가기
	public void OnClickShop()
	{
		SoundManager.Instance ().playUIClickSound ();
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		// Sets the recorded current scene to NONE before it asks for the shop scene.
		SceneManager.Instance()._curScene = SCENETYPE.NONE;
		SceneManager.Instance().ChangeNextScene( SCENETYPE.SHOP );
	}

	// 다시하기
	public void OnClickRetry()
	{
		SoundManager.Instance ().playUIClickSound ();
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		SceneManager.Instance().ChangeNextScene( SCENETYPE.GAME );
	}

	// 다음미션으로
	public void OnClickNext()
	{
		SoundManager.Instance ().playUIClickSound ();
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		// Advanced after ClearGame, so the GAME scene loads the following mission.
		GameManager.Instance()._curWave++;
		SceneManager.Instance().ChangeNextScene( SCENETYPE.GAME );
	}

	// 미션 선택 맵
	public void OnClickMissionMap()
	{
		SoundManager.Instance ().playUIClickSound ();
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		SceneManager.Instance().ChangeNextScene( SCENETYPE.MISSION );
	}
	
	// Update is called once per frame
	void Update () {
		if( timeBlack > 0 ){
			timeBlack -= Time.deltaTime;

			Color alpha = _imageBack.color;
			// Alpha climbs from about 0.32 when timeBlack is 1.2 to 0.8 when it reaches zero.
			alpha.a = ( 2f - timeBlack) / 2.5f;
			_imageBack.color = alpha;

			if( timeBlack <= 0 ){
				_panelWin.SetActive( _isWin );
				_panelLose.SetActive( !_isWin );

				// Starts the three-second win or lose display that the next branch counts down.
				timeResultOpen = 3;
			}
		}
		else if( timeResultOpen > 0 ){
			timeResultOpen -= Time.deltaTime;

			Color alpha = _imageBack.color;
			// Darkens by 10% of the colour each frame.
			alpha.r = alpha.g = alpha.b = alpha.r + (0 - alpha.r) * 0.1f;
			// For example, a red of 1.0 becomes 0.9, then 0.81.
			_imageBack.color = alpha;

			// The result panel replaces both the win and the lose panels.
			if( timeResultOpen < 0 ){
				_panelWin.SetActive( false );
				_panelLose.SetActive( false );
				_panelResult.SetActive( true ); 
			}
		}
	}
}
