/*
 * Renders one shop entry for an UpgradeInfo and routes its buy button. SetUpgradeInfo does all the
 * drawing: a stat or description block, a status line built from clear, wave and gold checks, and
 * the price and coin icon. It then applies one of three looks: maxed, buyable or locked.
 * OnClickInfo switches to stats for a while, and Update switches back by redrawing. Crystal packs
 * go to UIShop.BuyCrystal, and everything else opens the shared UIPanelBuy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopItem : MonoBehaviour {
	public bool _isViewStat = true;
	public UpgradeInfo _info;
	public Text _textName;
	public Text _textInfo;
	public Text _textPrice;
	public Text _textLevel;
	public Text _textStatus;
	public Image _imageIcon;
	public Image _imageBox;
	public Button _buttonBuy;
	public Image _imageBuy;
	public Image _imageNew;

	public UIPanelBuy _panelBuy;

	public Sprite _sprItemOn;
	public Sprite _sprItemOff;
	public Sprite _sprBtnOn;
	public Sprite _sprBtnOff;
	public Sprite _sprGold;
	public Sprite _sprCrystal;
	public Image _imageCoinIcon;

	float _viewStatTime;

	public UIShop _uiShop;
	void Start () {
		// The shop is looked up by the Canvas tag when it is not assigned, because OnClickBuy
		// needs it for crystal packs.
		if (_uiShop == null) {
			GameObject obj = GameObject.FindGameObjectWithTag ("Canvas");   // UI대표의 태그를 Canvas로 함      
			if (obj != null) {
				_uiShop = obj.GetComponent<UIShop>();
			}
		}
	}
	
	public void SetPanelBuy(UIPanelBuy i_panel) {
		_panelBuy = i_panel;
	}

	void GetUpgradeString(ref string i_text, ref int line, SkillInfo sInfo, int levelType, UpgradeLevel i_levelNext, float valueCur, float valueNext) {
		// With no next level, each stat line ends right after the current value; otherwise it
		// continues with " -> next" and the newline.
		string color = i_levelNext == null ? "\n" : string.Empty;
		
		switch((UPGRADELEVELTYPE)levelType) {
		case UPGRADELEVELTYPE.MISSILEDAMAGE :
			// Power adds attack and explosion power to the level bonus: attack 30, explosion 10
			// and current bonus 5 show 45, and a next bonus of 8 adds "-> 48".
			i_text += SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_POWER") +
					" : " + (sInfo._attackpow + sInfo._explosionPow + valueCur) + color;
			if(i_levelNext != null) i_text += " -> " +(sInfo._attackpow + sInfo._explosionPow + valueNext) +"\n";
			break;
		case UPGRADELEVELTYPE.MISSILERELOADNUM :
			i_text += SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_RELOAD") +
					" : " + (sInfo._reload + valueCur) + color;
			if(i_levelNext != null) i_text +=" -> " +(sInfo._reload + valueNext) +"\n";
			break;
		case UPGRADELEVELTYPE.MISSILESHOOTNUM :
			i_text += SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_SHOT") +
					" : " + (sInfo._shootnum + valueCur) + color;
			if(i_levelNext != null) i_text +=" -> " +(sInfo._shootnum + valueNext) + "\n";
			break;
		}
	}
	
	public bool CheckLevelLimit(Skill i_skill) {
		if(i_skill == null) {
			return false;
		}
		
		if(GameManager.Instance()._isCheckLimit == false) {
			return false;
		}
		return true;
	}
	
	public void SetUpgradeInfo(UpgradeInfo i_info) {
		_info = i_info;
		
		_textName.text = SmartLocalization.LanguageManager.Instance.GetTextValue(_info._keyName);
		
		UpgradeLevel tmNextLevle = _info.GetNextLevelInfo ();
		UpgradeLevel tmCurLevel = _info.GetCurLevelInfo ();
		
		SkillInfo tmSInfo = SkillManager.Instance().Get(_info._idSkill);
		// Stats show only in stat mode and when the skill exists; otherwise the localized
		// description appears.
		if(_isViewStat == true && tmSInfo != null) {
			// Items at a level below zero show the skill's base stats without upgrade bonuses.
			if(_info._curLevel < 0) {
				_textInfo.text = SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_POWER") + 
					" : " + (tmSInfo._attackpow + tmSInfo._explosionPow);
				_textInfo.text += "\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_RELOAD") + 
					" : " + (tmSInfo._reload);
				_textInfo.text += "\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("STAT_SHOT") + 
					" : " + (tmSInfo._shootnum);
			} else {
				int line = 0;
				string tmText = string.Empty;
				float valueLevelNext = 0;
				// Each of the three _leveltype slots picks which stat line to add, using that
				// slot's current and next values; a level type outside the three handled cases
				// adds nothing.
				for(int i = 0; i < 3 ; i ++) {
					valueLevelNext = tmNextLevle != null ? tmNextLevle._value[i] : 0;
					GetUpgradeString(ref tmText, ref line, tmSInfo, _info._leveltype[i], 
					                 tmNextLevle, tmCurLevel._value[i], valueLevelNext);
				}
				_textInfo.text = tmText;
			}
		} else {
			_textInfo.text = SmartLocalization.LanguageManager.Instance.GetTextValue(_info._keyInfo);
			if(_info._upgradeType == UPGRADETYPE.CRYSTAL && GameData.Instance()._isPurchageCrystal == false) {
				_textInfo.text += "\n\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("CRYSTALINFO_PURCHASEFIRST");
			}
		}
		
		bool isValidBuy = true;
		_textStatus.color = Color.white;
		
		int clearGameLevelNeed = _info._gamelevelLimit + 1;  // _info._gamelevelLimit에 저장 되서 쓰는 값은 level -1 이라서 +1 해줌. 
		
		_textStatus.text = string.Empty;
		bool isUpgradeCompleteImage = false;
		// Gold and crystal packs are plain purchases without levels. A gold pack is judged against
		// the crystal balance, matching the crystal coin icon set below.
		if(_info._upgradeType == UPGRADETYPE.GOLD || _info._upgradeType == UPGRADETYPE.CRYSTAL) {
			_textStatus.text = SmartLocalization.LanguageManager.Instance.GetTextValue("BUY");
			_textLevel.text = string.Empty;
			if(_info._upgradeType == UPGRADETYPE.GOLD && GameData.Instance()._curCrystal < tmNextLevle._price) {
				isValidBuy = false;
			}

		} else if(_info._id == 20) {          // 무기 수리는 다른 계산 방식으로 처리 - < Ref. Define.cs에 뉴 스킬 id 로 지칭된. , UIShopItem.cs 과 UpgradeManager.cs 로 나뉘어 있는거 참조
			// This item is limited by defence HP instead of level and cannot be bought at full HP.
			if(GameData.Instance()._defenceHP >= GameData.Instance ()._defenceHPMax) {
				isValidBuy = false;
			}
			_textLevel.text = string.Empty;
		} else if (_info._curLevel >= _info._maxLevel - 1 && _info._isInstance == false) {
			_textStatus.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UPGRADE_COMPLETE");
			isUpgradeCompleteImage = true;
		} else {
			if(GameManager.Instance()._isCheckLimit) {
				// A need of 0 (limit -1) skips the check. A limit of 0 needs clear flag 0 and
				// shows CLEAR_EASYLEVEL, and a limit of 1 needs flag 1 and shows
				// CLEAR_NORMALLEVEL.
				if(clearGameLevelNeed > 0 && GameData.Instance ()._isClear[clearGameLevelNeed - 1] == false) {
					switch(clearGameLevelNeed) {
					case 1 :
						_textStatus.text += SmartLocalization.LanguageManager.Instance.GetTextValue("CLEAR_EASYLEVEL");
						break;
					case 2 :
						_textStatus.text += SmartLocalization.LanguageManager.Instance.GetTextValue("CLEAR_NORMALLEVEL");
						break;
					}
					_textStatus.color = new Color(0.8f, 0.1f, 0.1f);
					isValidBuy = false;
				}
				// Reads the best mission count at index clearGameLevelNeed; a wave limit of 15
				// requires at least 14 there.
				if(GameData.Instance()._missionMax[(int)clearGameLevelNeed] < _info._waveLimit-1 &&  _info._waveLimit > 0) {  // 230 과 231사이 숫자이면 가능.
					if(_textStatus.text.Length > 0) {
						_textStatus.text += "\n";
					}
					_textStatus.text += _info._waveLimit + " " +  SmartLocalization.LanguageManager.Instance.GetTextValue("STAGE");
					_textStatus.color = new Color(0.8f, 0.1f, 0.1f);
					isValidBuy = false;
				}
			}
			
			// Reasons stack on separate lines, so a locked and underfunded item lists both.
			if(tmNextLevle != null && GameData.Instance ()._curMoney < tmNextLevle._price) {
				if(_textStatus.text.Length > 0) {
					_textStatus.text += "\n";
				}
				_textStatus.text += SmartLocalization.LanguageManager.Instance.GetTextValue("LACKOF_GOLD");
				_textStatus.color = new Color(0.8f, 0.1f, 0.1f);
				isValidBuy = false;
			}
			
			// When nothing blocked the purchase, the whole status is replaced with BUY_ENABLE.
			if(isValidBuy == true) {
				_textStatus.text = SmartLocalization.LanguageManager.Instance.GetTextValue("BUY_ENABLE");
			}
			
			if(_info._isInstance == true) {
				_textLevel.text = string.Empty;
			}else if(_info._curLevel < 0) {
				_textLevel.text = string.Empty;
			} else {
				_textLevel.text = "Lv." + (_info._curLevel + 1);
			}
		}
		
		Sprite tmSprite = Resources.Load<Sprite>(_info._iconPath) ;
		if(tmSprite != null) {
			_imageIcon.sprite = tmSprite;
		}
		
		// Uses the next level's price, or the current level's at max; with neither, the label is
		// empty. "N0" groups thousands, so 12500 shows as 12,500 under an English culture.
		UpgradeLevel tmInfoLevel = tmNextLevle != null ? tmNextLevle : tmCurLevel;
		string priceString = tmInfoLevel != null ? tmInfoLevel._price.ToString("N0") : string.Empty;
		_textPrice.text = priceString;
		
		if(_info._upgradeType == UPGRADETYPE.CRYSTAL) {
			// Pack ids map to localized price keys counted from 1, so 210 reads PRICE_CRYSTAL1 and
			// 215 reads PRICE_CRYSTAL6.
			int PriceCrystal = _info._id - 210 + 1;
			_textPrice.text = SmartLocalization.LanguageManager.Instance.GetTextValue("PRICE_CRYSTAL" + PriceCrystal) + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("CASH_UNIT");
		}
		
		// 이미지도 바꿔줌
		_imageCoinIcon.gameObject.SetActive(true);
		_textPrice.alignment = TextAnchor.MiddleRight;
		if(_info._upgradeType == UPGRADETYPE.CRYSTAL) {
			_imageCoinIcon.gameObject.SetActive(false);
			_textPrice.alignment = TextAnchor.MiddleCenter;
		}
		
		if(_info._upgradeType == UPGRADETYPE.GOLD) { // Image of Coin Type
			_imageCoinIcon.sprite = _sprCrystal;
		} else {
			_imageCoinIcon.sprite = _sprGold;
		}
		
		// 새로운 유닛 보여주기
		_imageNew.gameObject.SetActive(false);
		
		// Maxed items keep the lit look but lock the button and show UPGRADE_COMPLETE in place of
		// the price.
		if(isUpgradeCompleteImage) {
			_imageBox.sprite = _sprItemOn;
			_imageBuy.sprite = _sprBtnOn;
			_buttonBuy.interactable = false;
			_textName.color = Color.white;
			_imageIcon.color = Color.white;
			_textLevel.text = "Lv.Max";
			
			_textPrice.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UPGRADE_COMPLETE");
		} else if(isValidBuy) {
			_imageBox.sprite = _sprItemOn;
			_imageBuy.sprite = _sprBtnOn;
			
			_buttonBuy.interactable = true;
			_textName.color = Color.white;
			_imageIcon.color = Color.white;
			
			if(_info._curLevel < 0 && _info._upgradeType != UPGRADETYPE.GOLD && _info._upgradeType != UPGRADETYPE.CRYSTAL) {   //new item
				_imageNew.gameObject.SetActive(true);
			}
		} else {
			_imageBox.sprite = _sprItemOff;
			_imageBuy.sprite = _sprBtnOff;
			
			_buttonBuy.interactable = false;
			// Locked items grey the name but leave the icon's colour as it was.
			_textName.color = Color.gray;
		}
	}
	
	public void ResetViewStat(){
		// Clears stat mode and any running timer so the next redraw shows the description.
		_isViewStat = false;
		_viewStatTime = 0;
	}
	public void OnClickInfo() {
		_isViewStat = true;
		// Gives three seconds of stat view; a later ResetViewStat from the shop cuts it short.
		_viewStatTime = 3f;
		SetUpgradeInfo(_info);
	}
	public void OnClickBuy() {
		print ("UIShopItem.OnClickBuy - Crystal");
		if(_info._upgradeType == UPGRADETYPE.CRYSTAL) {
			print ("UIShopItem.OnClickBuy - Crystal");
			_uiShop.BuyCrystal(_info._id);
			return;
		}
		
		_panelBuy.SetInfo(_info);
		_panelBuy.gameObject.SetActive(true);
		SoundManager.Instance().playUIClickSound();
	}
	

	void Update() {
		// With no timer running, stat mode lasts until ResetViewStat clears it, and the field's
		// starting value shows stats.
		if(_isViewStat && _viewStatTime > 0) {
			_viewStatTime -= Time.deltaTime;
			if(_viewStatTime <= 0) {
				_isViewStat = false;
				SetUpgradeInfo(_info);
			}
		}
	}
}
