/*
 * Shows the player's gold or crystal count from GameData, chosen by _type, and refreshes it every
 * frame. A click opens the shop on that currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldPanel : MonoBehaviour {

	public Text _textGold;
	public int _gold = -1;
	public UPGRADETYPE _type;

	void Start () {
	
		// _gold starts at -1, so a value above -1 set in the inspector skips this first fill.
		// Update still rewrites the text whenever the text and GameData exist.
		if( _gold <= -1 && _textGold != null && GameData.Instance() != null )
		{
			// Any _type other than GOLD shows the crystal count.
			_gold = (_type == UPGRADETYPE.GOLD) ? GameData.Instance()._curMoney : GameData.Instance()._curCrystal;
			// "N0" formats with group separators and no decimals.
			string strGold = _gold.ToString("N0");
			_textGold.text = strGold;
		}
		
	}
	
	public void OnClickGold()
	{
		SCENETYPE curScene = SceneManager.Instance().GetCurrentScene();
		
		// Clicking while the shop already shows this currency does nothing, so the shop scene is
		// not requested again.
		if( curScene == SCENETYPE.SHOP && GameManager.Instance()._typeUpgrade == _type )
			return;
		
		GameManager.Instance()._typeUpgrade = _type;
		SceneManager.Instance().ChangeNextScene(SCENETYPE.SHOP);	
		
		SoundManager.Instance().playUIClickSound();
	}
	
	// Update is called once per frame
	void Update () {
		
		if( _textGold != null && GameData.Instance() != null )
		{
			_gold = (_type == UPGRADETYPE.GOLD) ? GameData.Instance()._curMoney : GameData.Instance()._curCrystal;
			string strGold = _gold.ToString("N0");
			_textGold.text = strGold;
		}
	}
}
