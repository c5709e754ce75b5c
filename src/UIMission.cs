/*
 * Area and mission select screen. Start prepares language, music, save data, the Android bridge
 * and a Tapjoy launch placement; area buttons open the mission panel for one of five areas, and
 * the arrows step between areas while keeping the city map and map list in step through
 * SendMessage. Back closes the panel or, from the area view, logs out and returns to the main
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class UIMission : MonoBehaviour {

	public Button[] _btnArea;
	public GameObject _panelMission;
	public GameObject _panelCityMap;
	public GameObject _panelMapList;

	public int _curArea;

	public Button _buttonLeft;
	public Button _buttonRight;

	public Text _title;

	public Text _textTip;

	public UIMessageBox _messageBox;

	public AndroidBridgeLogin _androidlogin;
	
	TapjoyUnity.TJPlacement _launchPlacement;


	float _timeAds = 10;

	// Use this for initialization
	void Start () {
	
		_panelMission.SetActive(false);

		GameManager gm = GameManager.Instance();
		gm.SelectDefaultLanguage();

		SoundManager.Instance().playBGMSound("SoundU/PB_BGM_NO4_2");

		// Shown only while no crystal purchase is recorded, and only while this GameManager flag
		// is still clear.
		if(!GameData.Instance()._isPurchageCrystal && !GameManager.Instance()._isViewPurchageMessage) {
			GameManager.Instance()._isViewPurchageMessage = true;

			string str = SmartLocalization.LanguageManager.Instance.GetTextValue("MSG_FIRSTPUTCHASE");

			_messageBox.SetSimpleMessage(str);
		}

		_textTip.text = GameManager.Instance().GetRandomTip();

		// Loads the current account's save and upgrades only if GameData has not already loaded.
		if(!GameData.Instance()._isLoaded) {
			GameData.Instance().Load(GameData.Instance()._curAccount);
			UpgradeManager.Instance().Load(GameData.Instance()._curAccount);
		}

		
		GameObject android = GameObject.Find("AndroidBridge");
		
		if(android!=null) {
			_androidlogin = android.GetComponent<AndroidBridgeLogin>();
		}

		if(TapjoyManager.Instance()!=null)
		{
			// The placement is created only until it has been shown; Update shows it once content
			// is available.
			if(!GameManager.Instance()._isViewAppLaunch)
			{
				print("Tapjoy - create applaunch");
				_launchPlacement = TapjoyManager.Instance().Create("App Launch");
			}
		}

	}

	public void OnClickMap(int i_index) {

		// Maps are numbered ten per area: area 2, button 3 selects map 23.
		int idMap = _curArea*10 + i_index;
		GameManager.Instance().SelectMap(idMap);

		SoundManager.Instance().playUIClickSound();

	}

	public void OnClickShop() {

		GameManager.Instance()._typeUpgrade = UPGRADETYPE.WEAPON;
		SceneManager.Instance().ChangeNextScene(SCENETYPE.SHOP);

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickCharInfo() {

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickBack() {

		if(_panelMission.activeSelf) {

			for(int i=0; i<_btnArea.Length; i++) {
				_btnArea[i].SendMessage("Init", SendMessageOptions.RequireReceiver);
			}

			_panelMission.SetActive(false);

			_title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("CITYNAME");
		}
		else {
			if(_androidlogin!=null) {
				_androidlogin.Logout();
			}
			SceneManager.Instance().ChangeNextScene(SCENETYPE.MAIN);
		}

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickAreaButton(int i_index) {

		_curArea = i_index;

		string strArea = "AREA"+(i_index+1);
		_title.text = SmartLocalization.LanguageManager.Instance.GetTextValue(strArea);

		for(int i=0;i<_btnArea.Length; i++) {
			_btnArea[i].interactable = false;
		}

		_panelMission.SetActive(true);


		_buttonLeft.gameObject.SetActive(_curArea>0?true:false);
		// Arrows hide at the ends of the area range 0–4.
		_buttonRight.gameObject.SetActive(_curArea<4?true:false);

		// Selects the area's first map, e.g. 30 for area 3.
		GameManager.Instance().SelectMap(_curArea*10);


		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickAreaButton2(int i_index) {

		SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickNext() {

		SceneManager.Instance().ChangeNextScene(SCENETYPE.SQUAD);

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickLeft() {

		if(_curArea==0) {
			return;
		}

		_curArea--;

		// OnClickAreaButton updates title, panel and selection; the two messages then move the
		// city map and renumber the map list.
		OnClickAreaButton(_curArea);

		_panelCityMap.SendMessage("OnClickArea", _curArea, SendMessageOptions.RequireReceiver);
		_panelMapList.SendMessage("SelectArea", _curArea, SendMessageOptions.RequireReceiver);

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickRight() {

		if(_curArea>=4) {
			return;
		}
		int idMap = 10*(_curArea+1);

		// The next area opens only if its first map is active; from area 1 this checks map 20.
		if(!GameData.Instance()._mapdata[idMap]._isActive) {
			return;
		}

		_curArea++;

		OnClickAreaButton(_curArea);

		_panelCityMap.SendMessage("OnClickArea", _curArea, SendMessageOptions.RequireReceiver);
		_panelMapList.SendMessage("SelectArea", _curArea, SendMessageOptions.RequireReceiver);

		SoundManager.Instance().playUIClickSound();

	}

	public void OnClickLevel(int i_index) {


		GameManager.Instance()._curLevel = (LEVEL)i_index;

		SoundManager.Instance().playUIClickSound();
	}

	public void OnMessageOK(int i_idMessage) {
		switch(i_idMessage) {
		// 101 is the id OnClickPlatform gives its registration prompt, so OK here ends the session
		// and returns to the main scene.
		case 101:
		{
			if(_androidlogin!=null) {
				_androidlogin.Logout();
			}

			GameData.Instance()._isLogin = false;
			SceneManager.Instance().ChangeNextScene(SCENETYPE.MAIN);
		}
			break;
		}
	}

	public void OnClickPlatform() {
		if(GameData.Instance()._isLogin) {
			_androidlogin.StartPlatform();
		}
		else {
			string strMsg = SmartLocalization.LanguageManager.Instance.GetTextValue("REGISTER_INVITATION");
			_messageBox.SetMessage(101, strMsg, MESSAGEBOXTYPE.YESNO, gameObject);
		}
	}

	// platform 로그인 결과
	void OnLoginResult(string i_strParam) {

		Dictionary<string, object> dict = MyJson.Read(i_strParam);
		// A non-numeric CODE makes int.Parse throw, and a missing key throws KeyNotFoundException.
		int state = int.Parse(dict["CODE"].ToString());
		string loginType = dict["PARAM_LOGIN_TYPE"].ToString();
		
		print("UIMain_OnLoginResult : "+state+", "+loginType+", "+dict["PARAM_USER_UID"].ToString());
		
		
		
		if(state==0) {
			SoundManager.Instance().playBGMSound("SoundU/PB_BGM_NO4_2");
			
			
			// A GUEST login is stored under the uid "GUEST" with isLogin false; any other type
			// uses the reported uid. Only CODE 0 gets here, and it reloads this scene.
			bool isLogin = loginType.Equals("GUEST")==false;
			string uid = isLogin?dict["PARAM_USER_UID"].ToString():"GUEST";
			
			GameData.Instance().Login(uid, isLogin);

			
			SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
		}
	}


	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape)) {
			OnClickBack();
			// Escape also returns the city map to its starting scale and position.
			_panelCityMap.SendMessage("OnClickBack", SendMessageOptions.RequireReceiver);
		}
		
		if(TapjoyManager.Instance()!=null)
		{
			if(!GameManager.Instance()._isViewAppLaunch && 
			   TapjoyManager.Instance().IsContentAvailable(_launchPlacement)){
				print("Tapjoy - Show");
				TapjoyManager.Instance().ShowPlacement(_launchPlacement);
				// Setting the flag stops both creation in Start and showing here, so the placement
				// appears once while the flag stays set.
				GameManager.Instance()._isViewAppLaunch = true;
			}
		}
	}
}
