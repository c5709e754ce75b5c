// The game's scenes, built in code with the fields their scripts read wired, as the scene files hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the named scene into the empty world. An unknown name logs an error and builds
	/// nothing.
	/// </summary>
	public static void Build(string i_name)
	{
		switch(i_name)
		{
		case "Logo": Logo(); break;
		case "Loading": Loading(); break;
		case "Main2": Main2(); break;
		case "Mission": Mission(); break;
		case "Squad2": Squad2(); break;
		case "Scenario2": Scenario2(); break;
		case "Game3": Game3(); break;
		case "Shop2": Shop2(); break;
		default: Debug.LogError("No scene " + i_name); break;
		}
	}

	static void Logo()
	{
		// The version object lives outside the canvas, as a root of its own.
		new GameObject("VersionInfo").AddComponent<VersionInfo>();
		UILogo logo = Make.Canvas<UILogo>();
		logo._imageLogo = Make.Image("Logo", logo.transform);
		logo._imageWarning = Make.Image("Warning", logo.transform);
		logo._textWarning = Make.Text("WarningText", logo.transform, "Warning");
	}

	static void Loading()
	{
		UIMainLoading loading = Make.Canvas<UIMainLoading>();
		loading._imageLoading = Make.Image("Loading", loading.transform);
		loading._imageLight = Make.Image("Light", loading.transform);
		// The loading indicator moves at a fixed speed of 0.5.
		loading._indicatorSpeed = 0.5f;
		loading._indicatorSlider = Make.Slider("Indicator", loading.transform);
	}

	static void Main2()
	{
		// The login bridge is its own root object, handed to UIMain below.
		AndroidBridgeLogin bridge = new GameObject("AndroidBridge").AddComponent<AndroidBridgeLogin>();
		UIMain main = Make.Canvas<UIMain>();
		Transform c = main.transform;
		main._androidlogin = bridge;
		main._objLogo = Make.Image("Logo", c).gameObject;
		main._imageEffect = Make.Image("Effect", c);
		// The start button and its text start hidden.
		main._objStartButton = Make.Button("Start", c, main.OnClickGameStart, false).gameObject;
		main._objStartText = Make.Text("StartText", main._objStartButton.transform, "Touch to start");
		Make.Button("Exit", c, main.OnClickGameExit);
		// One message box serves the main script and all five login panels.
		UIMessageBox box = main._panelMsgBox = Make.MessageBox(c);

		// Only the login bar starts visible. The login, auto-login, terms and create-account boxes
		// start hidden.
		UILoginBar bar = Make.Panel<UILoginBar>("LoginBar", c);
		UILoginBox login = Make.Panel<UILoginBox>("LoginBox", c, false);
		UIAutoLoginBox auto = Make.Panel<UIAutoLoginBox>("AutoLoginBox", c, false);
		UITermBox terms = Make.Panel<UITermBox>("TermBox", c, false);
		UICreateAccount create = Make.Panel<UICreateAccount>("CreateAccount", c, false);
		main._panelLoginMinibar = bar.gameObject;
		main._panelLoginBox = login.gameObject;
		// The main script's join panel is the terms box, which is also the panel the login and
		// auto-login boxes point to.
		main._panelJoin = terms.gameObject;
		main._panelCreateAccount = create.gameObject;

		bar._panelLoginBox = login.gameObject;
		bar._panelAutoLoginBox = auto.gameObject;
		bar._panelMsgBox = box;
		Make.Button("Login", bar.transform, bar.OnClickLogin);
		Make.Button("Guest", bar.transform, bar.OnClickGuest);

		login._inputAccount = Make.Input("Account", login.transform);
		login._inputPassword = Make.Input("Password", login.transform);
		login._panelLoginBar = bar.gameObject;
		login._panelTerms = terms.gameObject;
		login._panelMsgBox = box;
		Make.Button("Login", login.transform, login.OnClickLogin);
		Make.Button("Join", login.transform, login.OnClickJoin);
		Make.Button("Guest", login.transform, login.OnClickGuest);
		Make.Button("Google", login.transform, login.OnClickLoginGoogle);
		Make.Button("Facebook", login.transform, login.OnClickLoginFacebook);
		Make.Button("Close", login.transform, login.OnClickClose);

		auto._inputAccount = Make.Input("Account", auto.transform);
		auto._panelLoginBar = bar.gameObject;
		auto._panelTerms = terms.gameObject;
		auto._panelMsgBox = box;
		auto._imagePanel = Make.Image("AccountList", auto.transform);
		// The open and close sprites of the account list are the same blank sprite.
		auto._sprCloseBox = auto._sprOpenBox = Make.Blank;
		auto._btnLogin = Make.Button("Login", auto.transform, auto.OnClickLogin);
		auto._btnJoin = Make.Button("Join", auto.transform, auto.OnClickJoin);
		auto._btnGoogle = Make.Button("Google", auto.transform, auto.OnClickLoginGoogle);
		auto._btnFacebook = Make.Button("Facebook", auto.transform, auto.OnClickLoginFacebook);
		auto._btnGuest = Make.Button("Guest", auto.transform, auto.OnClickGuest);
		Make.Button("Combo", auto.transform, auto.OnClickCombo);

		terms._panelLogin = login.gameObject;
		terms._panelAutoLogin = auto.gameObject;
		terms._panelInputAccount = create.gameObject;
		terms._panelMsgBox = box;
		// The agree toggle ignores its value and only calls OnToggleAgree.
		terms._toggleAgree = Make.Toggle("Agree", terms.transform, v => terms.OnToggleAgree());
		terms._buttonJoin = Make.Button("Join", terms.transform, terms.OnClickJoin);
		Make.Button("Close", terms.transform, terms.OnClickClose);

		create._inputName = Make.Input("Name", create.transform);
		create._inputPass = Make.Input("Password", create.transform);
		create._inputConfirm = Make.Input("Confirm", create.transform);
		create._panelLogin = login.gameObject;
		create._panelTerms = terms.gameObject;
		create._panelMsgBox = box;
		create._buttonJoin = Make.Button("Join", create.transform, create.OnClickJoin);
		Make.Button("Google", create.transform, create.OnClickJoinGoogle);
		Make.Button("Facebook", create.transform, create.OnClickJoinFacebook);
		Make.Button("Close", create.transform, create.OnClickClose);
		// Moves the message box to the first child of the canvas. It is drawn before, and so
		// beneath, its later siblings, and Show lists it first.
		box.transform.SetAsFirstSibling();
	}

	static void Mission()
	{
		UIMission mission = Make.Canvas<UIMission>();
		Transform c = mission.transform;

		UICityMap city = Make.UI("CityMap", c).AddComponent<UICityMap>();
		city._cityMapObj = Make.Image("City", city.transform).gameObject;
		// Both arrays have five places. The area objects are filled by the area loop below, and
		// the start positions keep their default zero vectors.
		city._areaObj = new GameObject[5];
		city._areaStartPos = new Vector3[5];
		mission._panelCityMap = city.gameObject;

		GameObject panel = mission._panelMission = Make.Image("MissionPanel", c).gameObject;
		UIMapList list = Make.UI("MapList", panel.transform).AddComponent<UIMapList>();
		mission._panelMapList = list.gameObject;
		list._startObj = new[] { Make.UI("Row1", list.transform), Make.UI("Row2", list.transform) };
		// The two rows are placed at screen heights 700 and 450, both at x 200.
		list._startObj[0].transform.position = new Vector3(200, 700);
		list._startObj[1].transform.position = new Vector3(200, 450);
		list._mapObj = new GameObject[10];
		for(int i = 0; i < 10; i++)
		{
			int index = i;
			// Each map button tells the mission script first and then the list, both with the
			// map's index, from Map1 as 0 to Map10 as 9.
			Button button = Make.Button("Map" + (i + 1), list.transform, () => { mission.OnClickMap(index); list.OnClickMap(index); });
			UIMapButton map = button.gameObject.AddComponent<UIMapButton>();
			map._textNumber = Make.Text("Map" + (i + 1) + "Number", button.transform);
			map._sprEnable = map._sprDisable = Make.Blank;
			map._lockObj = Make.Image("Lock", button.transform).gameObject;
			// Lock and Star1 to Star3 are the names that Program.Marks looks for when showing a
			// button.
			map._starObj = new[] { Make.Image("Star1", button.transform).gameObject, Make.Image("Star2", button.transform).gameObject, Make.Image("Star3", button.transform).gameObject };
			list._mapObj[i] = button.gameObject;
		}
		// The group keeps Easy, Normal and Hard mutually exclusive. Each one calls OnClickLevel
		// with its index, 0 to 2.
		ToggleGroup group = list.gameObject.AddComponent<ToggleGroup>();
		string[] levels = { "Easy", "Normal", "Hard" };
		list._levelObj = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			int level = i;
			Toggle toggle = Make.Toggle(levels[i], list.transform, v => mission.OnClickLevel(level));
			toggle.group = group;
			UIDifficultButton diff = toggle.gameObject.AddComponent<UIDifficultButton>();
			diff._toggle = toggle;
			diff._imageDisable = Make.Image("Disabled", toggle.transform).gameObject;
			diff._textDiff = Make.Text(levels[i] + "Text", toggle.transform, levels[i]);
			list._levelObj[i] = toggle.gameObject;
		}
		list._panelCursor = Make.Image("Cursor", list.transform).gameObject;
		Make.Button("Next", panel.transform, mission.OnClickNext);
		mission._buttonLeft = Make.Button("Left", panel.transform, mission.OnClickLeft);
		mission._buttonRight = Make.Button("Right", panel.transform, mission.OnClickRight);

		mission._btnArea = new Button[5];
		for(int i = 0; i < 5; i++)
		{
			int area = i;
			// An area click calls the mission script, the city map and the map list, in that
			// order.
			Button button = Make.Button("Area" + (i + 1), city._cityMapObj.transform, () => { mission.OnClickAreaButton(area); city.OnClickArea(area); list.OnClickArea(area); });
			// Areas are spaced 280 apart from x 400, so Area1 is at 400 and Area5 at 1520, all at
			// y 500.
			button.transform.position = new Vector3(400 + 280 * i, 500);
			UIAreaButton areaButton = button.gameObject.AddComponent<UIAreaButton>();
			areaButton._areaNum = i;
			areaButton._objLock = Make.Image("Lock", button.transform).gameObject;
			areaButton._objPanel = Make.Image("Panel", button.transform).gameObject;
			areaButton._textArea = Make.Text("Area" + (i + 1) + "Name", button.transform);
			mission._btnArea[i] = button;
			city._areaObj[i] = button.gameObject;
		}

		mission._title = Make.Text("Title", c);
		mission._textTip = Make.Text("Tip", c);
		// Back informs the mission script before the city map.
		Make.Button("Back", c, () => { mission.OnClickBack(); city.OnClickBack(); });
		Make.Button("Shop", c, mission.OnClickShop);
		Make.Button("Platform", c, mission.OnClickPlatform);
		Make.GoldPanel("Gold", c, UPGRADETYPE.GOLD);
		Make.GoldPanel("Crystal", c, UPGRADETYPE.CRYSTAL);

		UIPlatform platform = Make.UI("PlatformInfo", c).AddComponent<UIPlatform>();
		platform._text1 = Make.Text("PlatformText1", platform.transform);
		platform._text2 = Make.Text("PlatformText2", platform.transform);
		platform._panelWebView = Make.Image("WebView", platform.transform, false).gameObject;
		Make.Button("CloseWebView", platform._panelWebView.transform, platform.OnClickClose);
		// The message box is the last child made on the mission canvas.
		mission._messageBox = Make.MessageBox(c);
	}
}
