// The squad, scenario and battle scenes, and the prefabs the battle spawns.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds a character slot on a clickable Image. Its level text sits inside a "LevelBack"
	/// child, and the check mark starts hidden. The level text is named after the button, so
	/// "Party3" gets "Party3Level", and each slot's text can be told apart in Program.Show output
	/// and by Find.
	/// </summary>
	static UICharButton CharButton(string i_name, Transform i_parent, System.Action i_onClick)
	{
		Button button = Make.Button(i_name, i_parent, i_onClick);
		UICharButton slot = button.gameObject.AddComponent<UICharButton>();
		slot._levelBackObj = Make.Image("LevelBack", button.transform).gameObject;
		slot._textLevel = Make.Text(i_name + "Level", slot._levelBackObj.transform);
		slot._imagePortrait = Make.Image("Portrait", button.transform);
		slot._checkMark = Make.Image("Check", button.transform, false).gameObject;
		return slot;
	}

	/// <summary>
	/// Builds the squad canvas: a hired-mercenary panel with two slots, a five-slot party panel,
	/// the Back, Start and Shop buttons, and a gold counter.
	/// </summary>
	static void Squad2()
	{
		UISquad squad = Make.Canvas<UISquad>();
		Transform c = squad.transform;
		squad._textAreaName = Make.Text("AreaName", c);
		UIMercPanel merc = Make.UI("MercPanel", c).AddComponent<UIMercPanel>();
		UIPartyPanel party = Make.UI("PartyPanel", c).AddComponent<UIPartyPanel>();
		// The two panels hold references to each other: the mercenary panel gets the party here,
		// and the party gets the mercenary panel below.
		merc._panelParty = party;
		merc._panelWarning = Make.Text("NoMercWarning", c, "No mercenaries hired").gameObject;
		for(int i = 0; i < 2; i++)
		{
			// Copies the loop counter before the lambda captures it. A for loop has one shared
			// variable, so without the copy both buttons would call OnClickCharButton(2) once the
			// loop had ended.
			int slot = i;
			CharButton("Merc" + (i + 1), merc.transform, () => merc.OnClickCharButton(slot));
		}
		party._panelMerc = merc;
		// The party keeps its five slots in order, so index 0 is "Party1" and index 4 is "Party5".
		// Each slot calls OnClickCharButton with its own index.
		party._slot = new UICharButton[5];
		for(int i = 0; i < 5; i++)
		{
			int slot = i;
			party._slot[i] = CharButton("Party" + (i + 1), party.transform, () => party.OnClickCharButton(slot));
		}
		Make.Button("Back", c, squad.OnClickBack);
		Make.Button("Start", c, squad.OnClickGameStart);
		Make.Button("Shop", c, squad.OnClickShop);
		Make.GoldPanel("Gold", c, UPGRADETYPE.GOLD);
	}

	/// <summary>
	/// The scenario screen holds only three texts, which the UIScenario script fills.
	/// </summary>
	static void Scenario2()
	{
		UIScenario scenario = Make.Canvas<UIScenario>();
		scenario._textTitle1 = Make.Text("Letter", scenario.transform);
		scenario._textTitle2 = Make.Text("ScenarioTitle", scenario.transform);
		scenario._textTip = Make.Text("Tip", scenario.transform);
	}

	/// <summary>
	/// Builds a skill button on a clickable Image. It adds a cool-time overlay, a counter text
	/// named after the button plus "Count", and number backdrop sprites. The on and off sprites are
	/// the same blank sprite.
	/// </summary>
	static UISkillButton SkillButton(string i_name, Transform i_parent, SKILLBUTTONTYPE i_type, System.Action i_onClick)
	{
		UISkillButton skill = Make.Button(i_name, i_parent, i_onClick).gameObject.AddComponent<UISkillButton>();
		skill._type = i_type;
		skill._imageIcon = Make.Image("Icon", skill.transform);
		skill._imageCoolTime = Make.Image("CoolTime", skill.transform);
		skill._imageNumberBack = Make.Image("NumberBack", skill.transform);
		skill._spriteNumberOn = skill._spriteNumberOff = Make.Blank;
		skill._textCount = Make.Text(i_name + "Count", skill.transform);
		return skill;
	}

	/// <summary>
	/// Builds the battle scene. The scene-level objects come first: the starter, the background,
	/// and the bullet manager with its pool parent. The UI canvas follows, with the HUD, weapon and
	/// item buttons, reload bar, menu, countdown, auto-shoot toggle and result panel.
	/// </summary>
	static void Game3()
	{
		new GameObject("GameStarter").AddComponent<GameStarter>();
		Background back = new GameObject("Background").AddComponent<Background>();
		// One background entry whose five sprites are all the shared blank sprite.
		back._backgrounds = new[] { new BackgroundInfo { _sprites = new[] { Make.Blank, Make.Blank, Make.Blank, Make.Blank, Make.Blank } } };
		back._sprBack = new[] { Make.Obj("Back", back.transform).AddComponent<SpriteRenderer>() };
		BulletManager bullets = new GameObject("BulletManager").AddComponent<BulletManager>();
		// Loads the bullet through the same path that RegisterBattle registers, so the factory
		// there supplies the object.
		bullets._prefBullet = (GameObject)Resources.Load("Prefabs/Bullet");
		bullets._bulletpoolParent = Make.Obj("BulletPool", bullets.transform);

		UIGame2 game = Make.Canvas<UIGame2>();
		Transform c = game.transform;
		UIHPBarManager hpBars = Make.UI("HPBarPanel", c).AddComponent<UIHPBarManager>();
		hpBars._prefHPBar = (GameObject)Resources.Load("Prefabs/HPBar");
		// The HP bar manager gets the Canvas component that Make.Canvas put on this canvas object.
		hpBars._canvas = c.GetComponent<Canvas>();

		// The shoot button is stored twice, once as its GameObject and once as its Button.
		Button shoot = Make.Button("Shoot", c, game.OnClickShot);
		game._btnShoot = shoot.gameObject;
		game._btnShot = shoot;
		game._sliderHP = Make.Slider("TowerHP", c);
		// The red bar reads the same tower HP slider the game script drives, and it has its own
		// slider beneath it.
		UIHPRedBar red = Make.UI("TowerHPRed", c).AddComponent<UIHPRedBar>();
		red._sliderHP = game._sliderHP;
		red._sliderRed = Make.Slider("TowerHPRedSlider", red.transform);
		game._textHP = Make.Text("TowerHPText", c);
		game._textReload = Make.Text("Reload", c);
		game._textEnemyCount = Make.Text("EnemyCount", c);
		game._textGoldCount = Make.Text("GoldCount", c);
		game._textResult = Make.Text("Result", c);
		// The damage image starts hidden. The UIDamagePanel on it is handed that same Image.
		game._imageDamage = Make.Image("Damage", c, false);
		game._imageDamage.gameObject.AddComponent<UIDamagePanel>()._image = game._imageDamage;
		game._panelCursor = Make.Image("Cursor", c).gameObject;

		// The weapon button's own click does nothing; the two arrow buttons do the work. Each
		// arrow calls the game's OnClickWeapon first and then the button's OnClickArrow, with true
		// for left and false for right.
		game._btnWeapon = SkillButton("Weapon", c, SKILLBUTTONTYPE.PLAY, () => { });
		Make.Button("WeaponLeft", c, () => { game.OnClickWeapon(true); game._btnWeapon.OnClickArrow(true); });
		Make.Button("WeaponRight", c, () => { game.OnClickWeapon(false); game._btnWeapon.OnClickArrow(false); });
		game._btnSubWeapon = new UISkillButton[6];
		for(int i = 0; i < 6; i++)
		{
			// This per-iteration copy gives Item1 slot 0 through Item6 slot 5. The ItemView under
			// each button carries the same number in _slotNum.
			int slot = i;
			game._btnSubWeapon[i] = SkillButton("Item" + (i + 1), c, SKILLBUTTONTYPE.SHOP, () => game.OnClickSubWeapon(slot));
			UIItemViiewPanel view = Make.UI("ItemView" + (i + 1), game._btnSubWeapon[i].transform).AddComponent<UIItemViiewPanel>();
			view._slotNum = i;
			view._imageIcon = Make.Image("ItemIcon", view.transform);
			view._textCount = Make.Text("Item" + (i + 1) + "Stock", view.transform);
		}

		// The reload bar starts inactive and holds 18 bullet images, named Bullet1 to Bullet18 in
		// array order.
		UIReloadBar reload = game._reloadBar = Make.UI("ReloadBar", c, false).AddComponent<UIReloadBar>();
		reload._slider = Make.Slider("ReloadSlider", reload.transform);
		reload._bullet = new GameObject[18];
		for(int i = 0; i < 18; i++) reload._bullet[i] = Make.Image("Bullet" + (i + 1), reload.transform).gameObject;

		Make.Button("Menu", c, game.OnClickMenu);
		// The menu panel starts hidden. Resume and Exit are its children, so Program.Find reaches
		// them only while the menu is shown, because Find skips anything not active in the
		// hierarchy.
		game._panelMenu = Make.Image("MenuPanel", c, false).gameObject;
		Make.Button("Resume", game._panelMenu.transform, game.OnClickResume);
		Make.Button("Exit", game._panelMenu.transform, game.OnClickExit);

		UIPanelStart start = Make.UI("Countdown", c).AddComponent<UIPanelStart>();
		start._panel = Make.Image("CountdownPanel", start.transform).gameObject;
		// The countdown images are stored in the order Three, Two, One, at indices 0 to 2.
		start._imageNumber = new[] { Make.Image("Three", start._panel.transform), Make.Image("Two", start._panel.transform), Make.Image("One", start._panel.transform) };

		UIAutoShoot auto = Make.UI("AutoShoot", c).AddComponent<UIAutoShoot>();
		auto._textAuto = Make.Text("AutoText", auto.transform, "Auto");
		// The toggle's new value is ignored; the handler only tells the auto-shoot script that the
		// toggle changed.
		auto._toggleAuto = Make.Toggle("Auto", auto.transform, v => auto.OnToggleAutoShoot());
		auto._panelEffect = Make.Image("AutoEffect", auto.transform).gameObject;

		// The result panel and its Win, Lose and Rewards children all start hidden. The Mark with
		// its Shine sits under the Win panel.
		UIResultPanel result = Make.Panel<UIResultPanel>("ResultPanel", c, false);
		game._panelResult = result.gameObject;
		Transform r = result.transform;
		result._imageBack = Make.Image("Shade", r);
		result._panelWin = Make.Image("Win", r, false).gameObject;
		result._panelLose = Make.Image("Lose", r, false).gameObject;
		UIResultMark mark = Make.Image("Mark", result._panelWin.transform).gameObject.AddComponent<UIResultMark>();
		// The mark's title image is the Image that Make.Image put on the mark itself.
		mark._imageTitle = mark.GetComponent<Image>();
		mark._spriteTitleLose = Make.Blank;
		mark._effect = Make.Image("Shine", mark.transform).gameObject;
		result._panelResult = Make.Image("Rewards", r, false).gameObject;
		Transform rewards = result._panelResult.transform;
		result._textTitle = Make.Text("ResultTitle", rewards);
		result._textTip = Make.Text("ResultTip", rewards);
		result._textCurMission = Make.Text("CurMission", rewards);
		result._textNextMission = Make.Text("NextMission", rewards);
		// The name order fixes the index order of _textValue, so index 0 is FirstClearGold and
		// index 5 is Time.
		string[] values = { "FirstClearGold", "ClearGold", "BattleGold", "TotalGold", "Kills", "Time" };
		result._textValue = new Text[6];
		for(int i = 0; i < 6; i++) result._textValue[i] = Make.Text(values[i], rewards);
		// Of the four reward buttons, only Next is kept in a field.
		result._nextButton = Make.Button("Next", rewards, result.OnClickNext);
		Make.Button("Retry", rewards, result.OnClickRetry);
		Make.Button("Shop", rewards, result.OnClickShop);
		Make.Button("Map", rewards, result.OnClickMissionMap);
	}
}

public static partial class Prefabs
{
	/// <summary>
	/// Registers factories for the character, bullet and HP bar prefabs, plus five effects. Each
	/// factory builds a fresh object each time it runs.
	/// </summary>
	static void RegisterBattle()
	{
		Engine.RegisterPrefab("Prefabs/Character", () =>
		{
			GameObject go = new GameObject("Character");
			// Characters are tagged "Char".
			go.tag = "Char";
			Character ch = go.AddComponent<Character>();
			go.AddComponent<AI>();
			go.AddComponent<BoxCollider2D>();
			// The body child holds the sprite renderer, the animator and AniControl. AniControl is
			// pointed back at the Character and at that same renderer.
			ch._bodyObj = Make.Obj("Body", go.transform);
			ch._srender = ch._bodyObj.AddComponent<SpriteRenderer>();
			ch._anim = ch._bodyObj.AddComponent<Animator>();
			AniControl ani = ch._bodyObj.AddComponent<AniControl>();
			ani._ch = ch;
			ani._sprRender = ch._srender;
			ch._headObj = Make.Obj("Head", go.transform);
			ch._headObj.AddComponent<SpriteRenderer>();
			ch._headObj.AddComponent<CharHead>();
			ch._shadowObj = Make.Obj("Shadow", go.transform);
			ch._shadowObj.AddComponent<SpriteRenderer>();
			ch._shootObj = Make.Obj("ShootPoint", go.transform);
			return go;
		});
		Engine.RegisterPrefab("Prefabs/Bullet", () =>
		{
			GameObject go = new GameObject("Bullet");
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Bullet>()._collider = go.AddComponent<BoxCollider2D>();
			return go;
		});
		Engine.RegisterPrefab("Prefabs/HPBar", () =>
		{
			// The HP bar has no parent, so it is made as a root object.
			UIHPBar bar = Make.UI("HPBar", null).AddComponent<UIHPBar>();
			bar._slider = Make.Slider("HP", bar.transform);
			bar._imageBack = Make.Image("HPBack", bar.transform);
			bar._imageFill = Make.Image("HPFill", bar.transform);
			return bar.gameObject;
		});
		foreach(string effect in new[] { "Smoke Particle", "eff_darkmark", "effShell", "effect_critical", "goldcoin" })
		{
			string name = effect;
			Engine.RegisterPrefab("Prefabs/Effect/" + name, () =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<SpriteRenderer>();
				// Only "goldcoin" and "effShell" get EffectBounce. The other three effects are a
				// bare sprite.
				if(name == "goldcoin" || name == "effShell") go.AddComponent<EffectBounce>();
				return go;
			});
		}
	}
}
