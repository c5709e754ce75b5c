// The shop scene and its item prefab.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Shop2()
	{
		// Resets the item counter so the items made for this scene are numbered again from 1.
		Prefabs._shopItems = 0;
		UIShop shop = Make.Canvas<UIShop>();
		Transform c = shop.transform;
		shop._type = UPGRADETYPE.NONE;
		// Loads the shop item through the path that RegisterShop registers.
		shop._prefListItem = (GameObject)Resources.Load("Prefabs/ShopItem");
		shop._itemListObj = Make.UI("ItemList", c);
		shop._textGold = Make.Text("ShopGold", c);
		shop._sprTagOff = shop._sprTagOn = Make.Blank;
		string[] tabs = { "TabWeapon", "TabMerc", "TabAbility", "TabItem", "TabGold", "TabCrystal" };
		shop._imageTagToggle = new Image[tabs.Length];
		for(int i = 0; i < tabs.Length; i++)
		{
			// Each tab passes WEAPON plus its index. TabWeapon passes (int)UPGRADETYPE.WEAPON and
			// TabCrystal passes that value plus 5.
			int type = (int)UPGRADETYPE.WEAPON + i;
			// The Image kept here is the tab button's own, because Make.Button builds on an Image.
			shop._imageTagToggle[i] = Make.Button(tabs[i], c, () => shop.OnClickTag(type)).GetComponent<Image>();
		}
		shop._slideHP = Make.Slider("TowerHP", c);
		shop._textHP = Make.Text("TowerHPText", c);
		// The free-charge toggle ignores its value. Its Image and its "Free" text are kept
		// alongside it.
		shop._btnTapjoy = Make.Toggle("FreeCharge", c, v => shop.OnClickFree());
		shop._imageTapjoy = shop._btnTapjoy.GetComponent<Image>();
		shop._textTapjoy = Make.Text("FreeChargeText", shop._btnTapjoy.transform, "Free");
		Make.GoldPanel("Gold", c, UPGRADETYPE.GOLD);
		Make.GoldPanel("Crystal", c, UPGRADETYPE.CRYSTAL);
		Make.Button("Back", c, shop.OnClickBack);

		UICheatPanel cheat = Make.Panel<UICheatPanel>("CheatPanel", c);
		cheat._shop = shop;
		// The save reset button sits in the cheat panel, but the shop script holds the reference
		// to it.
		shop._buttonSaveReset = Make.Button("ResetSave", cheat.transform, cheat.OnClickResetSave);
		Make.Button("AddCrystal", cheat.transform, cheat.OnClickChargeCrystal);
		Make.Button("Limit", cheat.transform, cheat.OnClickDeleteLimit);

		UIPanelBuy buy = shop._panelBuy = Make.Panel<UIPanelBuy>("BuyPanel", c, false);
		// Both of the buy panel's shop fields point to the same UIShop.
		buy._shop = buy._uiShop = shop;
		buy._textName = Make.Text("BuyName", buy.transform);
		buy._textPrice = Make.Text("BuyPrice", buy.transform);
		buy._textLevel = Make.Text("BuyLevel", buy.transform);
		buy._imageIcon = Make.Image("BuyIcon", buy.transform);
		buy._imageCoin = Make.Image("BuyCoin", buy.transform);
		buy._sprCrystal = buy._sprGold = Make.Blank;
		Make.Button("OK", buy.transform, buy.OnClickOK);
		Make.Button("Cancel", buy.transform, buy.OnClickCancel);
		shop._messageBox = Make.MessageBox(c);
	}
}

public static partial class Prefabs
{
	/// <summary>Shop items made in this scene so far: each names its controls with its number.</summary>
	public static int _shopItems;

	static void RegisterShop()
	{
		Engine.RegisterPrefab("Prefabs/ShopItem", () =>
		{
			// Pre-increments the counter, so the first item is "1" and the third one's buttons are
			// "Buy3" and "About3".
			string n = (++_shopItems).ToString();
			// The item is made without a parent; whatever instantiates it places it.
			UIShopItem item = Make.Panel<UIShopItem>("ShopItem", null);
			Transform t = item.transform;
			item._imageBox = item.GetComponent<Image>();
			item._textName = Make.Text("Name" + n, t);
			item._textInfo = Make.Text("Info" + n, t);
			item._textPrice = Make.Text("Price" + n, t);
			item._textLevel = Make.Text("Level" + n, t);
			item._textStatus = Make.Text("Status" + n, t);
			// Icon, New and Coin carry no number, so every item has children with these same
			// names. Find resolves such a name to the first match.
			item._imageIcon = Make.Image("Icon", t);
			item._imageNew = Make.Image("New", t);
			item._imageCoinIcon = Make.Image("Coin", t);
			item._buttonBuy = Make.Button("Buy" + n, t, item.OnClickBuy);
			item._imageBuy = item._buttonBuy.GetComponent<Image>();
			Make.Button("About" + n, t, item.OnClickInfo);
			// All six sprite fields share the blank sprite.
			item._sprItemOn = item._sprItemOff = item._sprBtnOn = item._sprBtnOff = item._sprGold = item._sprCrystal = Make.Blank;
			return item.gameObject;
		});
	}
}
