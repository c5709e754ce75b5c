/*
 * End-to-end account tests drive the game through Player with scripted steps ("click", "type",
 * "wait", "show") and check both the screen text and the saved prefs. xUnit builds one
 * AuthServerFixture for the Accounts class, so its server process runs once for all of that
 * class's tests and is killed afterwards. NewPlayer points each player at that server through the
 * WWW_REDIRECT setting before the player is started. Tests that need a restart end a run and call
 * Play again, reading the result through LastScreen and Prefs. PlatformBridge skips the scripted
 * player and calls AndroidBridgeLogin.onLoginResult directly.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>The auth server stand-in, running on loopback while the tests play against it.</summary>
public sealed class AuthServerFixture : IDisposable
{
	public readonly string Redirect;
	readonly Process _server;

	public AuthServerFixture()
	{
		// Binding to port 0 lets the OS choose a free port; the probe is stopped again so the
		// server process can bind that port itself.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		_server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "AuthServer.dll") + "\" " + port) { RedirectStandardOutput = true });
		// Blocks until the server writes its first line of output, so the constructor returns only
		// after the server has printed something.
		_server.StandardOutput.ReadLine();
		// The part before the '|' is the prefix paired with the loopback server's prefix after it;
		// NewPlayer hands the whole string to each player.
		Redirect = "https://authdev.example/apis/|http://127.0.0.1:" + port + "/apis/";
	}

	public void Dispose() { _server.Kill(); }
}

/// <summary>Jobs 3, 4, 5, 6 and 11 through the host, against the running stand-ins, and the panels' error paths.</summary>
public class Accounts : IClassFixture<AuthServerFixture>
{
	readonly AuthServerFixture _auth;
	public Accounts(AuthServerFixture i_auth) { _auth = i_auth; }

	/// <summary>
	/// Start is left to the caller, so a test can still add settings or saved prefs first.
	/// </summary>
	Player NewPlayer()
	{
		Player player = new Player();
		player.Settings["WWW_REDIRECT"] = _auth.Redirect;
		return player;
	}

	/// <summary>
	/// The first two steps open the login box from the login bar; callers Skip(2) when the box is
	/// already open. The final 0.5 s wait gives the server time to answer.
	/// </summary>
	static string[] Join(string i_name, string i_password, string i_confirm)
	{
		return new[] { "click LoginBar/Login", "wait 0.2", "click LoginBox/Join", "wait 0.2", "click Agree", "click TermBox/Join", "wait 0.2",
			"type Name " + i_name, "type CreateAccount/Password " + i_password, "type Confirm " + i_confirm, "click CreateAccount/Join", "wait 0.5" };
	}

	static string[] Login(string i_name, string i_password)
	{
		return new[] { "type LoginBox/Account " + i_name, "type LoginBox/Password " + i_password, "click LoginBox/Login", "wait 1" };
	}

	[Fact]
	public void SignUpNeedsTheTermsThenMakesTheAccount()
	{
		Player player = NewPlayer().Start();
		// Agree is never clicked here, so the terms box must refuse with its message.
		player.Do("click LoginBar/Login", "wait 0.2", "click LoginBox/Join", "wait 0.2", "click TermBox/Join", "wait 0.2");
		Assert.Contains("text Message: Please agree to the terms.", player.Show());
		player.Do("click OK");
		player.Do(Join("signup1", "pw", "pw").Skip(2).ToArray());
		string screen = player.Show();
		player.End();
		Assert.Contains("text Message: Account created. Please log in.", screen);
		Assert.Contains("button Join", screen);
		Assert.Contains("input Password: ", screen);
	}

	[Fact]
	public void PasswordLoginSavesTheKeyAndOpensTheMap()
	{
		Player player = NewPlayer().Start();
		player.Do(Join("login1", "secret", "secret"));
		player.Do("click OK");
		// A wrong password comes first, so the success case also shows that a failed try leaves
		// the account usable.
		player.Do(Login("login1", "wrong"));
		Assert.Contains("text Message: Wrong account name or password.", player.Show());
		player.Do("click OK");
		player.Do(Login("login1", "secret"));
		string screen = player.Show();
		player.End();
		Assert.StartsWith("scene Mission", screen);
		var prefs = player.Prefs();
		Assert.Equal("login1", prefs["last_account"].GetString());
		Assert.Equal(1, prefs["account_num"].GetInt32());
		// After one login the current key and the first saved slot must hold the same key, with
		// account_num counting that one slot.
		Assert.Equal(prefs["last_accesskey"].GetString(), prefs["accesskey0"].GetString());
		Assert.True(prefs.ContainsKey("login1_isFirstPlay"));
	}

	[Fact]
	public void SavedAccountLogsInAutomaticallyAfterARestart()
	{
		Player player = NewPlayer();
		player.Start().Do(Join("auto1", "pw", "pw"));
		player.Do("click OK");
		player.Do(Login("auto1", "pw"));
		player.End();
		// The second run starts from the prefs the first run saved, and only the automatic-login
		// box is used to get in.
		string screen = Player.LastScreen(player.Play("click LoginBar/Login", "wait 0.2", "show", "click AutoLoginBox/Login", "wait 1", "show"));
		Assert.StartsWith("scene Mission", screen);
		Assert.Equal(0, player.Prefs()["auto1_isFirstPlay"].GetInt32());
	}

	[Fact]
	public void PanelsRefuseWhatTheyCheck()
	{
		Player player = NewPlayer().Start();
		player.Do(Join("taken1", "pw", "pw"));
		player.Do("click OK");
		// messages[i] is the answer to forms[i]: empty name, empty password, mismatched
		// confirmation, and the name created just above.
		string[] messages = { "Enter an account name.", "Enter a password.", "The passwords do not match.", "That account name is taken." };
		string[][] forms = { new[] { "", "pw", "pw" }, new[] { "x", "", "" }, new[] { "x", "pw", "px" }, new[] { "taken1", "pw", "pw" } };
		List<string> seen = new List<string>();
		foreach(string[] form in forms)
		{
			player.Do(Join(form[0], form[1], form[2]).Skip(2).Prepend("click LoginBox/Join").ToArray());
			seen.Add(player.Show());
			// Closing the message and both panels returns to the login box, so each form starts
			// from the same place.
			player.Do("click OK", "click CreateAccount/Close", "wait 0.2", "click TermBox/Close", "wait 0.2");
		}
		player.End();
		for(int i = 0; i < messages.Length; i++) Assert.Contains("text Message: " + messages[i], seen[i]);

		// An access key the server never issued makes the automatic login fail, dropping back to
		// Main2 with the expiry message.
		Player stale = NewPlayer().Saved(new Dictionary<string, object> { { "last_account", "ghost" }, { "last_accesskey", "never-issued" } });
		string screen = Player.LastScreen(stale.Play("click LoginBar/Login", "wait 0.2", "click AutoLoginBox/Login", "wait 1", "show"));
		Assert.StartsWith("scene Main2", screen);
		Assert.Contains("text Message: The login has expired. Please log in again.", screen);
	}

	[Fact]
	public void PlatformLogsInOnItsOwnAndTheMapsPlatformButtonFollowsTheLogin()
	{
		Player member = NewPlayer();
		member.Settings["PLATFORM_LOGIN"] = "member7";
		// The login box is never filled in, yet the run must end on the Mission scene, with the
		// platform's log lines collected in Errors.
		string screen = Player.LastScreen(member.Play("show", "click OK", "click Platform", "wait 31", "show"));
		Assert.StartsWith("scene Mission", screen);
		Assert.Contains("PARAM_LOGIN_VALID_CHECK", member.Errors);
		Assert.Contains("Platform: page opened", member.Errors);
		Assert.Equal(10, member.Prefs()["member7_itemSkill1"].GetInt32());

		Player guest = NewPlayer();
		guest.Settings["PLATFORM_LOGIN"] = "GUEST";
		// For the GUEST platform login the Platform button leads to a logout, so the run ends on
		// Main2.
		screen = Player.LastScreen(guest.Play("click OK", "click Platform", "wait 0.2", "show", "click OK", "wait 1", "show"));
		Assert.StartsWith("scene Main2", screen);
		Assert.Contains("Platform: logout", guest.Errors);
		Assert.True(guest.Prefs().ContainsKey("GUEST_isFirstPlay"));
	}

	[Fact]
	public void ProgressSurvivesARestartAndAPlatformAccountTakesOverTheGuests()
	{
		// Guest progress is saved before either run; after two runs with a platform account the
		// GUEST_ keys must be gone and their values found under heir9_.
		Player player = NewPlayer().Saved(new Dictionary<string, object>
		{
			{ "GUEST_isFirstPlay", 0 }, { "GUEST_curMoney", 4321 }, { "GUEST_mapActive1", 1 }, { "GUEST_missionMax0", 1 },
			{ "GUEST_upLevel0", 1 }, { "GUEST_upLevel10", 0 }, { "GUEST_itemSkill2", 3 }, { "GUEST_defenceHP", 700 }, { "GUEST_defenceHPMax", 1000 }
		});
		player.Settings["PLATFORM_LOGIN"] = "heir9";
		player.Play("click OK");
		player.Play("click OK");
		var prefs = player.Prefs();
		Assert.False(prefs.ContainsKey("GUEST_curMoney"));
		Assert.Equal(4321, prefs["heir9_curMoney"].GetInt32());
		Assert.Equal(1, prefs["heir9_mapActive1"].GetInt32());
		Assert.Equal(1, prefs["heir9_upLevel0"].GetInt32());
		Assert.Equal(0, prefs["heir9_upLevel10"].GetInt32());
		Assert.Equal(3, prefs["heir9_itemSkill2"].GetInt32());
		Assert.Equal(700, prefs["heir9_defenceHP"].GetInt32());
	}
}

/// <summary>The bridge tells a login answered while logged out from a validity check answered while logged in.</summary>
public class PlatformBridge : GameTest
{
	[Fact]
	public void LoginWhileLoggedOutVersusValidityCheckWhileLoggedIn()
	{
		GameManager.Instance();
		// Registers the plugin under its Java class name so calls the bridge makes through
		// AndroidJavaClass reach it.
		AndroidJavaClass.Register(PlatformPlugin.JavaClass, new PlatformPlugin());
		AndroidBridgeLogin bridge = new GameObject("AndroidBridge").AddComponent<AndroidBridgeLogin>();
		GameObject canvas = new GameObject("Canvas");
		canvas.tag = "Canvas";
		UIMission receiver = canvas.AddComponent<UIMission>();
		receiver.enabled = false;
		Frames(2);
		// The same answer is sent twice: while logged out it logs in as u1 and opens the Mission
		// scene; while logged in it is read as a validity check whose "false" logs out and returns
		// to MAIN, keeping the account name.
		string answer = "{\"CODE\":0,\"PARAM_USER_UID\":\"u1\",\"PARAM_LOGIN_TYPE\":\"PLATFORM\",\"PARAM_LOGIN_VALID_CHECK\":\"false\"}";
		bridge.onLoginResult(answer);
		Assert.True(bridge._isLogin);
		Assert.Equal("u1", GameData.Instance()._curAccount);
		Assert.Equal(SCENETYPE.MISSION, SceneManager.Instance().GetCurrentScene());
		bridge.onLoginResult(answer);
		Assert.False(bridge._isLogin);
		Assert.Equal("u1", GameData.Instance()._curAccount);
		Assert.Equal(SCENETYPE.MAIN, SceneManager.Instance().GetCurrentScene());
		UnityEngine.Object.Destroy(canvas);
		UnityEngine.Object.Destroy(bridge.gameObject);
		// One more frame runs after the Destroy calls, before the test ends.
		Frames(1);
	}
}
