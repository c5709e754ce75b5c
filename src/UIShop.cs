/*
 * Runs the shop screen. Picking a tab rebuilds a horizontal list of reused item views for one
 * upgrade type, fed through SendMessage. Purchases, the rewarded ad and the Tapjoy offer wall add
 * currency to GameData and save it. BuyCrystal records the pack id that OnPurchaseResult later
 * reads to grant crystals. Update keeps the defence HP bar and the Tapjoy button state current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class UIShop : MonoBehaviour {
	public UPGRADETYPE _type;
	public GameObject _prefListItem;
	public GameObject _itemListObj;
	public Text _textGold;
	public UIPanelBuy _panelBuy;

	public Image[] _imageTagToggle;
	public Sprite _sprTagOff, _sprTagOn;
	public float _itemWidth = 400;
	public float _itemSpace = 50;

	public Slider _slideHP;
	public Text _textHP;

	public Button _buttonSaveReset;
	public UIMessageBox _messageBox;

	public Toggle _btnTapjoy;

	public Image _imageTapjoy;
	public Text _textTapjoy;

	void Start () {
		GameManager.Instance().SelectDefaultLanguage();
		_textGold.text = GameData.Instance()._curMoney.ToString();
		SelectMode (GameManager.Instance()._typeUpgrade);
		
		GameObject objAnd = GameObject.Find("AndroidBridge");
		if (objAnd != null)
		{
			_androidBridge = objAnd.GetComponent<AndroidBridgeLogin>();
		}

		if(TapjoyManager.Instance() != null){
			// A placement is created up front so Update can poll its availability and OnClickFree
			// can show it.
			_placement = TapjoyManager.Instance().Create("OfferWall");
		}
	}

	void GameManagerCreateComplete(){
		GameManager.Instance().SelectDefaultLanguage();
	}
	public void OnClickBack() {
		SceneManager.Instance().ChangePrevScene (SCENETYPE.MISSION);
		SoundManager.Instance().playUIClickSound();
	}
	public void OnClickTag(int i_index) {
		SelectMode((UPGRADETYPE)i_index);
		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickFree(){
		Debug.Log ("OnClickFree");
		SoundManager.Instance().playUIClickSound();
		if(TapjoyManager.Instance() == null) return;
		
		// Tap Jay
		TapjoyManager.Instance().ShowPlacement(_placement);
		// The shown placement is replaced with a fresh one for later polls and shows.
		_placement = TapjoyManager.Instance().Create("OfferWall");
	}

	public void OnClickUpgradeAll() {
		// Wipes all PlayerPrefs and restores default game data with first play set and the first
		// crystal purchase cleared. It then resets upgrades and saves that state.
		PlayerPrefs.DeleteAll ();
		GameData.Instance().InitGameData ();
		GameData.Instance()._isPurchageCrystal = false;
		GameData.Instance()._isFirstPlay = true;
		UpgradeManager.Instance ().Reset ();
		
		GameData.Instance ().Save ();
	}

	public void Refresh () {
		Vector3 itemPos = _itemListObj.transform.position;
		UPGRADETYPE temType = _type;
		// Clearing the type defeats SelectMode's same-type early return so the list really
		// rebuilds; the position is then restored so the list does not jump.
		_type = UPGRADETYPE.NONE;
		SelectMode (temType);
		_itemListObj.transform.position = itemPos;
	}

	public void OnMessageOK(int i_idMessage) {
		// Message 100 is the ad offer raised by SelectMode; the reward is granted only when an ad
		// is ready.
		if (i_idMessage == 100) {
			if (Advertisement.IsReady ()) {  
				Advertisement.Show("nonskipads"); // nonskipads zone 광고중 스킵 불가능한 광고가 실행 됨.

				// The reward tier comes from the clear flags: flag 1 picks HARD, otherwise flag 0
				// picks NORMAL, otherwise EASY.
				LEVEL level = LEVEL.EASY;
				if (GameData.Instance ()._isClear [1]) {
					level = LEVEL.HARD;
				} else if (GameData.Instance ()._isClear [0]) {
					level = LEVEL.NORMAL;
				}

				int waveNum = GameData.Instance()._missionMax[(int)level];
				// Adds one thousand per ten waves of that level's best mission count, capped at
				// four. For example, 37 waves in NORMAL give 3 * 1000 + 8000 = 11000, and 60 waves
				// cap at 4000 plus the base.
				int boomNum = waveNum / 10;
				if (boomNum > 4) {
					boomNum = 4;
				}

				int resultMoney = 1000 * boomNum;
				switch(level) {
				case LEVEL.EASY :
					resultMoney += 1000;
					break;
				case LEVEL.NORMAL :
					resultMoney += 8000;
					break;
				case LEVEL.HARD :
					resultMoney += 11000;
					break;
				}

				GameData.Instance ()._curMoney += resultMoney;
				_textGold.text = GameData.Instance()._curMoney.ToString();

				GameData.Instance().Save ();
			}
		}
	}

	public void SelectMode(UPGRADETYPE i_type) {
		// Reselecting the current tab does nothing, and the free-charge tab never becomes a list.
		if (_type == i_type) { return; }
		if (i_type == UPGRADETYPE.FREECHARGE) { return; }

		if (i_type == UPGRADETYPE.GOLD) {
			GameData.Instance()._clickCountUnityAds++;
			// Every gold tab visit counts, and the ad offer appears on the 3rd, 13th and 23rd
			// visit and so on; the count is saved before the offer shows.
			if(GameData.Instance()._clickCountUnityAds % 10 == 3) {
				GameData.Instance().Save ();

				string query_message = SmartLocalization.LanguageManager.Instance.GetTextValue("QUERY_ADVERTISEMENT");
				_messageBox.SetMessage(100, query_message, MESSAGEBOXTYPE.YESNO, gameObject);
			}
		}

		_type = i_type;

		// 탭버튼을 선택되었을때 버튼 이미지 On으로 바꿔줌
		for(int i = 0; i < _imageTagToggle.Length; i++) {
			_imageTagToggle[i].sprite = _sprTagOff;
		}
		_imageTagToggle[(int)i_type].sprite = _sprTagOn;
		
		// 선택한 업그레이드 타입의 아이템만 리스트에 보여줌
		Transform tmTranIUI;
		for(int i = 0; i < _itemListObj.transform.childCount; i++) {
			tmTranIUI = _itemListObj.transform.GetChild(i);
			tmTranIUI.gameObject.SetActive(false);
		}

		GameObject itemObj;
		Vector3 temPos = Vector3.zero;
		int numPrintItem = 0;
		temPos.x = -850;
		// countLimit reflects progress: -1 with nothing cleared, 1 after flag 0, 2 after flag 1.
		// Items whose _gamelevelLimit exceeds it are left out.
		int countLimit = 0;

		if (GameData.Instance ()._isClear [1]) {
			countLimit = 2;
		} else if (GameData.Instance ()._isClear [0]) {
			countLimit = 1;
		}  else {
			countLimit = -1;
		}

		Dictionary<int, UpgradeInfo> infoMap = UpgradeManager.Instance ().GetInfoDic ();
		foreach (UpgradeInfo tmInfo in infoMap.Values) {
			if(_type == tmInfo._upgradeType && tmInfo._charType != 10 && 
			   tmInfo._gamelevelLimit <= countLimit  ) {  // 새로 추가된 부분
				numPrintItem ++;
			}
		}
		float itemBoardSize = _itemWidth+_itemSpace;
		RectTransform itemLayout = _itemListObj.GetComponent<RectTransform>();
		Vector2 layoutSize = itemLayout.sizeDelta;			// >_< Scroll View의 콘텐츠 Content의 대한 사이즈
		// With 3 items, width 400 and spacing 50, each board takes 450, so the content is 3 * 450
		// + 50 = 1400 wide.
		layoutSize.x = numPrintItem * itemBoardSize + _itemSpace;
		itemLayout.sizeDelta = layoutSize;

		// Items are centred on the content: the first sits at -700 + 200 + 50 = -450, then 0 and
		// 450 in the example above.
		temPos.x = (-layoutSize.x / 2) + _itemWidth /2 + _itemSpace;

		int infoMapCount = 0;
		int loadedItemCount = _itemListObj.transform.childCount;
		foreach (UpgradeInfo tmInfo in infoMap.Values) {
			if(_type == tmInfo._upgradeType && tmInfo._charType != 10 &&
			   tmInfo._gamelevelLimit <= countLimit ) {       // 새로 추가된 부분
				itemObj  =null;
				// Existing children are reused in order, and a new instance is made only when they
				// run out; leftovers stay hidden from the earlier pass.
				if(infoMapCount < loadedItemCount) {
					Transform tr  = _itemListObj.transform.GetChild(infoMapCount);
					if(tr != null) {
						itemObj = tr.gameObject;
						infoMapCount ++;
					}
				}

				if(itemObj == null) {
					itemObj = Instantiate(_prefListItem);
				}
				
				itemObj.SetActive(true);
				itemObj.transform.SetParent(_itemListObj.transform);
				itemObj.transform.localPosition = temPos;
				itemObj.transform.localScale = Vector3.one;
				// ResetViewStat runs before SetUpgradeInfo so a reused view shows its description
				// rather than stale stats.
				itemObj.SendMessage("ResetViewStat", SendMessageOptions.DontRequireReceiver);
				itemObj.SendMessage("SetUpgradeInfo", tmInfo, SendMessageOptions.DontRequireReceiver);
				itemObj.SendMessage("SetPanelBuy", _panelBuy, SendMessageOptions.DontRequireReceiver);
				temPos.x += itemBoardSize;
			}
		}
		Vector3 pos = _itemListObj.transform.localPosition;
		// In the 1400-wide example, the content ends at localPosition x = 700 - 950 = -250.
		pos.x = layoutSize.x/2-950;
		_itemListObj.transform.localPosition = pos;
	}

	// 결제시스템 리턴 함수 안드로이드 Nexus10, LG G2
	private void OnPurchaseResult(string i_strParam) {
		Dictionary<string, object> result = new Dictionary<string, object>();
		result = MyJson.Read(i_strParam);
		print ("UIShop.OnPurchaseResult0 : " + i_strParam);
		// 결제 성공시 호출되는 부분
		int resultCode = int.Parse( result["RESULT_CODE"].ToString() );
		print ("UIShop.OnPurchaseResult1");
		string orderNo = result["ORDER_NO"].ToString();                 // 주문번호
		
		print ("UIShop.OnPurchaseResult : " + resultCode + ", , " + orderNo + ", " + result["APP_PARAM"].ToString());
		if (resultCode == 100) {   // < 결제 성공
			print ("UIShop.OnPurchaseResult1");
			int priceRatio = 1;  // 1배만 보상
			// A first purchase pays double: pack 212 then gives 110 * 2 = 220 crystals, and later
			// ones give 110.
			if(!GameData.Instance()._isPurchageCrystal) {
				priceRatio = 2;  // 처음이면 2배 보상 
			}

			// Uses the pack id stored by the latest BuyCrystal call, so each result must follow
			// its own BuyCrystal.
			switch (_idCrystal) {
			case 210:
				GameData.Instance()._curCrystal += 20 * priceRatio;
				break;
			case 211:
				GameData.Instance()._curCrystal += 60 * priceRatio;
				break;
			case 212:
				GameData.Instance()._curCrystal += 110 * priceRatio;
				break;
			case 213:
				GameData.Instance()._curCrystal += 240 * priceRatio;
				break;
			case 214:
				GameData.Instance()._curCrystal += 780 * priceRatio;
				break;
			case 215:
				GameData.Instance()._curCrystal += 1500 * priceRatio;
				break;
			}
			print ("UIShop.OnPurchaseResult2");
			
			GameData.Instance()._isPurchageCrystal = true;
			
			GameData.Instance().Save ();   // Shoping -> Save

			
			print ("UIShop.OnPurchaseResult3");
			// Redraws the current tab so item views reflect the new balances and the used
			// first-purchase bonus.
			Refresh ();   // Shoping -> Refresh
			print ("UIShop.OnPurchaseResult4");
		}
	}

	private int _idCrystal;
	public void BuyCrystal(int i_idCrystal) {
		print ("UIShop.BuyCrystal");
		int ProId = 0;
		_idCrystal = i_idCrystal;
		// Packs 210 to 215 map to product indices 0 to 5; any other id falls back to 0.
		switch (i_idCrystal) {
		case 210:
			ProId = 0;
			break;
		case 211:
			ProId = 1;
			break;
		case 212:
			ProId = 2;
			break;
		case 213:
			ProId = 3;
			break;
		case 214:
			ProId = 4;
			break;
		case 215:
			ProId = 5;
			break;
		}
		
		if(_androidBridge != null)
			_androidBridge.StartPayRaiz (ProId);
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) == true) {
			SceneManager.Instance().ChangeNextScene (SCENETYPE.MISSION);
		}

		// Casting to float before dividing makes 450 of 600 HP give 0.75 rather than integer 0.
		float tmpFloat = (float)GameData.Instance()._defenceHP/GameData.Instance ()._defenceHPMax;
		_slideHP.value = tmpFloat;
		_textHP.text = GameData.Instance()._defenceHP + " / " + GameData.Instance()._defenceHPMax;


		if(TapjoyManager.Instance() != null){
			_tapjoyCheckTime += Time.deltaTime;
			// Availability is polled about twice a second rather than each frame.
			if(_tapjoyCheckTime > 0.5f){
				_tapjoyCheckTime = 0f;
				_btnTapjoy.interactable = TapjoyManager.Instance().IsContentAvailable(_placement);
			}
		}
		
		Color tmColor = _btnTapjoy.interactable ? Color.white : Color.gray;
		_imageTapjoy.color = tmColor;
		_textTapjoy.color = tmColor;
	}

	public AndroidBridgeLogin _androidBridge;

	float _tapjoyCheckTime = 0f;
	TapjoyUnity.TJPlacement _placement;
}
