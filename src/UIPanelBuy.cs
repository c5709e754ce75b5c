/*
 * Purchase confirmation panel for one shop entry. SetInfo fills name, next-level price, icon and
 * level text; OK dispatches by upgrade type: GOLD trades crystals for gold, CRYSTAL adds crystals,
 * anything else spends gold on the next level. After OK the panel hides, the shop refreshes and
 * UpgradeManager.UpgradeAll runs.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIPanelBuy : MonoBehaviour {

	public UpgradeInfo _info;

	public Text _textName;
	public Text _textPrice;
	public Text _textLevel;

	public Image _imageIcon;

	public Image _imageCoin;

	public UIShop _shop;

	public Sprite _sprCrystal;
	public Sprite _sprGold;

	public UIShop _uiShop;

	// Use this for initialization
	void Start () {
	
	}

	public void SetInfo(UpgradeInfo i_info) {

		_info = i_info;
		_textName.text = SmartLocalization.LanguageManager.Instance.GetTextValue(_info._keyName);

		UpgradeLevel info = _info.GetNextLevelInfo();
		
		// N0 adds group separators and no decimals, e.g. 25000 as 25,000 in a culture using
		// commas.
		string str =  info._price.ToString("N0");
		_textPrice.text = str;

		if(_info._upgradeType==UPGRADETYPE.GOLD) {
		}
		else if(_info._upgradeType==UPGRADETYPE.CRYSTAL) {
			_textPrice.text += " "+SmartLocalization.LanguageManager.Instance.GetTextValue("CASH_UNIT");
		}


		Sprite icon = Resources.Load<Sprite>(_info._iconPath);
		if(icon!=null) {
			_imageIcon.sprite = icon;
		}

		// Level items show the level two above _curLevel, so 0 shows Lv.2; instance items show the
		// ITEM label.
		_textLevel.text = _info._isInstance==false?"Lv."+(_info._curLevel+2):SmartLocalization.LanguageManager.Instance.GetTextValue("ITEM");

		_imageCoin.gameObject.SetActive(true);

		_textPrice.alignment = TextAnchor.MiddleRight;
		if(_info._upgradeType==UPGRADETYPE.CRYSTAL) {
			_imageCoin.gameObject.SetActive(false);
			_textPrice.alignment = TextAnchor.MiddleCenter;
		}
		
		if(_info._upgradeType == UPGRADETYPE.GOLD) {
			// Gold packs are paid in crystals, so they show the crystal sprite; CRYSTAL entries
			// hide the coin and centre the price.
			_imageCoin.sprite = _sprCrystal;
		}
		else {
			_imageCoin.sprite = _sprGold;
		}
	}

	public void OnClickCancel() {

		gameObject.SetActive(false);

		SoundManager.Instance().playUIClickSound();
	}

	public void RequestCrystal(int i_id) {
	}

	public void OnClickOK() {

		SoundManager.Instance().playUIClickSound();

		if(_info._upgradeType==UPGRADETYPE.GOLD) {
			BuyGold(_info._id);
		}
		else if(_info._upgradeType==UPGRADETYPE.CRYSTAL) {
			BuyCrystal(_info._id);
		}
		else {
			int money = GameData.Instance()._curMoney;

			UpgradeLevel upgradeLevel = _info.GetNextLevelInfo();
			if(upgradeLevel!=null) {
				if(money>=upgradeLevel._price) {
					// Gold is deducted in GameData before Upgrade runs; Save happens only when
					// Upgrade returns true.
					money -= upgradeLevel._price;
					
					GameData.Instance()._curMoney = money;

					if(_info.Upgrade()) {
						Debug.Log("Upgrade True");
						GameData.Instance().Save();
					}
				}
			}
		}
		gameObject.SetActive(false);
		_shop.Refresh();

		UpgradeManager.Instance().UpgradeAll();
	}

	void BuyGold(int i_idCoin) {

		int curCrystal = GameData.Instance()._curCrystal;

		int priceCrystal = 0, priceGold = 0;

		// Ids 200–204 each map to a crystal cost and a gold amount, e.g. 202 costs 120 crystals
		// for 126000 gold; an unlisted id keeps both at zero, so only Save runs.
		switch(i_idCoin) {
		case 200:
			priceCrystal = 25;
			priceGold = 25000;
			break;
		case 201:
			priceCrystal = 65;
			priceGold = 65000;
			break;
		case 202:
			priceCrystal = 120;
			priceGold = 126000;
			break;
		case 203:
			priceCrystal = 260;
			priceGold = 286000;
			break;
		case 204:
			priceCrystal = 810;
			priceGold = 972000;
			break;
		}

		// With too few crystals the purchase is dropped without saving, e.g. 100 crystals cannot
		// buy 202.
		if(curCrystal<priceCrystal) {
			return;
		}

		GameData.Instance()._curCrystal -= priceCrystal;
		GameData.Instance()._curMoney += priceGold;

		GameData.Instance().Save();
	}

	void BuyCrystal(int i_idCoin) {

		int plus = 1;
		bool isFirstBonus = false;
		// The first recorded crystal purchase doubles the amount: 211 adds 120, later 60. The flag
		// is set even for an unlisted id.
		if(GameData.Instance()._isPurchageCrystal==false) {
			plus = 2;
			isFirstBonus = true;
		}

		switch(i_idCoin) {
		case 210:
			GameData.Instance()._curCrystal += 20*plus;
			break;
		case 211:
			GameData.Instance()._curCrystal += 60*plus;
			break;
		case 212:
			GameData.Instance()._curCrystal += 110*plus;
			break;
		case 213:
			GameData.Instance()._curCrystal += 240*plus;
			break;
		case 214:
			GameData.Instance()._curCrystal += 780*plus;
			break;
		case 215:
			GameData.Instance()._curCrystal += 1500*plus;
			break;
		}

		GameData.Instance()._isPurchageCrystal = true;


		GameData.Instance().Save();

		_uiShop.Refresh();
	}

	// Update is called once per frame
	void Update () {
	}
}
