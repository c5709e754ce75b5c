/*
 * Drives the host process from a prepared save to test the shop. Saved starts from a guest save
 * past the first play, with weapon 0 at level 0, 5000 gold and 100 crystals, and each test can
 * override any key. ToShop logs in as a guest and opens the shop. Output holding several shows is
 * split on "scene ", so screens[1] is the first show. Billing runs inside the test process
 * instead, with a fake platform plugin standing in for the Java class.
 */
using UnityEngine;

/// <summary>Jobs 10 and 12 through the host: buying with gold, a bought weapon after a restart, the cheats; and the shop's rules.</summary>
public class Shop
{
	static readonly string[] ToShop = { Player.Guest, "click Shop", "wait 1" };

	static Player Saved(params (string key, int value)[] i_prefs)
	{
		// These are the base save values; keys passed in replace them.
		Dictionary<string, object> prefs = new Dictionary<string, object> { { "Guest_isFirstPlay", 0 }, { "Guest_upLevel0", 0 }, { "Guest_curMoney", 5000 }, { "Guest_curCrystal", 100 } };
		foreach(var p in i_prefs) prefs[p.key] = p.value;
		return new Player().Saved(prefs);
	}

	[Fact]
	public void MercenaryBoughtWithGoldJoinsTheSquad()
	{
		Player player = Saved();
		// The mercenary's buy price is 1,000, so gold goes from 5,000 to 4,000. FreeCharge is
		// expected to log the offer wall to the host's error output.
		string screen = Player.LastScreen(player.Play(ToShop.Concat(new[] { "click TabMerc", "click Buy1", "wait 0.2", "click BuyPanel/OK", "wait 0.6",
			"click FreeCharge", "click Back", "wait 1", "click Area1", "wait 1", "click Next", "wait 1", "show" }).ToArray()));
		Assert.StartsWith("scene Squad2", screen);
		Assert.Contains("button Merc1\n", screen);
		Assert.Contains("text GoldCount: 4,000", screen);
		Assert.Equal(0, player.Prefs()["Guest_upLevel10"].GetInt32());
		Assert.Contains("Tapjoy placement shown: OfferWall", player.Errors);

		Player german = Saved();
		// The German locale shows the digit group separator as "." instead of ",", which the
		// screen asserts below check.
		german.Settings["LC_ALL"] = "de_DE.UTF-8";
		screen = Player.LastScreen(german.Play(ToShop.Concat(new[] { "click TabMerc", "click Buy1", "wait 0.2", "show" }).ToArray()));
		Assert.Contains("text Price2: 2.500", screen);
		Assert.Contains("text BuyPrice: 1.000", screen);
		Assert.Contains("text GoldCount: 5.000", screen);
	}

	[Fact]
	public void WeaponBoughtIsInTheFirstBattleAfterARestart()
	{
		Player player = Saved();
		player.Play(ToShop.Concat(new[] { "click TabWeapon", "click Buy3", "wait 0.2", "click BuyPanel/OK", "wait 0.6" }).ToArray());
		// This second Play uses the same Player, and so the same prefs file. It is a restart that
		// loads the weapon bought in the first run.
		string screen = Player.LastScreen(player.Play(Player.Guest, "click Area1", "wait 1", "click Next", "wait 1", "click Start", "wait 4",
			"click WeaponRight", "click WeaponRight", "wait 0.2", "show"));
		Assert.Contains("text WeaponCount: 4", screen);
		Assert.DoesNotContain("button Gold", screen);
	}

	[Fact]
	public void CheatsAddCrystalsLiftTheLimitsAndResetTheSave()
	{
		Player player = Saved(("Guest_upLevel10", 0));
		// The first show is taken before Limit and the second after it, so screens[1] and
		// screens[2] show a status before and after the limit is lifted.
		string output = player.Play(ToShop.Concat(new[] { "click AddCrystal", "wait 0.2", "show", "click Limit", "click TabWeapon", "wait 0.2", "show", "click ResetSave", "wait 0.2" }).ToArray());
		string[] screens = output.Split("scene ");
		Assert.Contains("text CrystalCount: 200", screens[1]);
		Assert.Contains("text Status2: 10 missions needed", screens[1]);
		Assert.Contains("text Status2: Can buy", screens[2]);
		var prefs = player.Prefs();
		// After ResetSave, the prefs file holds the values the test expects from the reset.
		Assert.Equal(-1, prefs["Guest_upLevel10"].GetInt32());
		Assert.Equal(99998888, prefs["Guest_curMoney"].GetInt32());
	}

	[Fact]
	public void PurchasesAreRefusedWithoutTheirPriceAndRepairAtFullHP()
	{
		// With 300 gold and 20 crystals, the first row shows a lack of gold, and the first Buy is
		// disabled on both the gold tab and the ability tab.
		string output = Saved(("Guest_curMoney", 300), ("Guest_curCrystal", 20)).Play(ToShop.Concat(new[] { "show", "click TabGold", "wait 0.2", "show", "click TabAbility", "wait 0.2", "show" }).ToArray());
		string[] screens = output.Split("scene ");
		Assert.Contains("text Status1: Not enough gold", screens[1]);
		Assert.Contains("button Buy1 (disabled)", screens[2]);
		Assert.Contains("text Name1: Repair", screens[3]);
		Assert.Contains("button Buy1 (disabled)", screens[3]);

		Player damaged = Saved(("Guest_defenceHP", 400), ("Guest_defenceHPMax", 1000));
		string screen = Player.LastScreen(damaged.Play(ToShop.Concat(new[] { "click TabAbility", "click Buy1", "wait 0.2", "click BuyPanel/OK", "wait 0.2", "show" }).ToArray()));
		Assert.Contains("text TowerHPText: 900 / 1000", screen);
		// Repairing from 400 to 900 out of 1000 HP is expected to take 300 gold, leaving 4,700 of
		// 5,000.
		Assert.Equal(4700, damaged.Prefs()["Guest_curMoney"].GetInt32());
	}

	[Fact]
	public void GoldIsBoughtWithCrystalsAndAnAdOnTheThirdGoldVisit()
	{
		Player player = Saved();
		string screen = Player.LastScreen(player.Play(ToShop.Concat(new[] { "click TabGold", "click Buy1", "wait 0.2", "click BuyPanel/OK", "wait 0.2",
			"click TabWeapon", "click TabGold", "click TabWeapon", "click TabGold", "wait 0.2", "show", "click MessageBox/OK", "wait 0.2" }).ToArray()));
		Assert.Contains("text Message: Watch an ad for gold?", screen);
		var prefs = player.Prefs();
		Assert.Equal(75, prefs["Guest_curCrystal"].GetInt32());
		// One gold purchase costs 25 crystals (100 to 75) and adds 25,000 gold. Accepting the ad
		// adds another 1,000.
		Assert.Equal(5000 + 25000 + 1000, prefs["Guest_curMoney"].GetInt32());
	}

	[Fact]
	public void WeaponsStayHiddenUntilTheirDifficultyIsCleared()
	{
		Assert.DoesNotContain("Stun gun", Player.LastScreen(Saved().Play(ToShop.Append("show").ToArray())));
		// With a mission maximum of 49 in the first area, the fourth weapon shows and can be
		// bought; with the base save it is hidden.
		string screen = Player.LastScreen(Saved(("Guest_missionMax0", 49)).Play(ToShop.Append("show").ToArray()));
		Assert.Contains("text Name4: Stun gun", screen);
		Assert.Contains("text Status4: Can buy", screen);
	}
}

/// <summary>Crystals come only from the platform's paid answer, doubled on the first purchase.</summary>
public class Billing : GameTest
{
	[Fact]
	public void CrystalsComeOnlyFromAPaidAnswer()
	{
		PlatformPlugin platform = new PlatformPlugin();
		// The fake plugin is registered under the Java class name, so the game's platform calls
		// reach it.
		AndroidJavaClass.Register(PlatformPlugin.JavaClass, platform);
		GameManager.Instance();
		GameObject bridge = new GameObject("AndroidBridge");
		bridge.AddComponent<AndroidBridgeLogin>();
		// These frames give the manager and the login bridge time to start before the shop loads.
		Frames(120);
		Engine.SceneLoader = Scenes.Build;
		Application.LoadLevel("Shop2");
		Frames(2);
		UIShop shop = GameObject.Find("Canvas").GetComponent<UIShop>();
		GameData data = GameData.Instance();
		data._curCrystal = 0;
		// Until the fake answers as paid, a purchase adds no crystals.
		shop.BuyCrystal(211);
		Frames(2);
		Assert.Equal(0, data._curCrystal);
		platform.AnswerPaid();
		shop.BuyCrystal(211);
		Frames(2);
		// After the paid answer, purchase 211 gives 120 crystals, and purchase 210 then adds 20,
		// for 140.
		Assert.Equal(120, data._curCrystal);
		shop.BuyCrystal(210);
		Frames(2);
		Assert.Equal(140, data._curCrystal);
		// Teardown puts back the scene loader and a fresh plugin, removes the bridge and loads an
		// empty scene, so later tests do not start in the shop.
		Engine.SceneLoader = null;
		AndroidJavaClass.Register(PlatformPlugin.JavaClass, new PlatformPlugin());
		UnityEngine.Object.Destroy(bridge);
		Application.LoadLevel("Empty");
		Frames(1);
	}
}
