/// <summary>Jobs 8, 9 and 11 through the host: the squad, a battle won by firing, a battle lost by waiting.</summary>
public class Battle
{
	/// <summary>
	/// Guest's first play is marked done and upgrade levels 0 and 10 are saved as 0; the squad test
	/// expects Merc1 to be offered from these.
	/// </summary>
	static Dictionary<string, object> Hired()
	{
		return new Dictionary<string, object> { { "Guest_isFirstPlay", 0 }, { "Guest_upLevel0", 0 }, { "Guest_upLevel10", 0 } };
	}

	[Fact]
	public void HiredMercenaryPutInThePartyFightsInTheBattle()
	{
		Player player = new Player().Saved(Hired()).Start();
		player.Do(Player.Guest, "click Area1", "wait 1", "click Next", "wait 1", "click Merc1", "wait 0.2");
		string squad = player.Show();
		// Once Merc1 is picked its button is disabled and it appears in the first party slot at
		// level 1.
		Assert.Contains("button Merc1 (disabled)", squad);
		Assert.Contains("text Party1Level: 1", squad);
		player.Do("click Start", "wait 1");
		Assert.Contains("text ScenarioTitle: They came from the sea", player.Show());
		player.Do("wait 3");
		string battle = player.Show();
		player.End();
		Assert.StartsWith("scene Game3", battle);
		Assert.Contains("Gunner FRIEND", battle);
	}

	/// <summary>Fires at the first enemy on the screen until the battle ends; returns the result screen.</summary>
	static string FireUntilTheEnd(Player i_player)
	{
		string screen = i_player.Show();
		// At most 300 rounds of 0.4 s, so the battle gets up to 120 s of game time to show its
		// result.
		for(int i = 0; i < 300 && !screen.Contains("ResultTitle"); i++)
		{
			List<string> enemies = Player.Enemies(screen);
			// Only the first enemy listed on the screen is targeted each round.
			if(enemies.Count > 0) i_player.Do("click Shoot " + enemies[0]);
			i_player.Do("wait 0.4");
			screen = i_player.Show();
		}
		// The run is ended here, so callers can read only the result screen and the saved prefs.
		i_player.Do("wait 1");
		screen = i_player.Show();
		i_player.End();
		return screen;
	}

	[Fact]
	public void BattleIsWonByFiringAtTheEnemies()
	{
		Player player = new Player().Start();
		player.Do(Player.Guest, "click Area1", "wait 1", "click Next", "wait 1", "click Start", "wait 4");
		string screen = FireUntilTheEnd(player);
		Assert.Contains("text ResultTitle: Victory", screen);
		Assert.Contains("text FirstClearGold: 200", screen);
		Assert.Contains("text NextMission: Mission 2", screen);
		var prefs = player.Prefs();
		Assert.Equal(1, prefs["Guest_mapDifClear0_0"].GetInt32());
		Assert.Equal(1, prefs["Guest_mapActive1"].GetInt32());
		Assert.Equal(99998888 + 200 + 100 + 30, prefs["Guest_curMoney"].GetInt32());
	}

	[Fact]
	public void LastMissionWonOffersNoNextMission()
	{
		Dictionary<string, object> prefs = Hired();
		prefs["Guest_missionMax0"] = 48;
		prefs["Guest_upLevel0"] = 4;
		prefs["Guest_upLevel11"] = 0;
		prefs["Guest_upLevel30"] = 2;
		// Maps 0 to 49 are all active, so Area5 and Map10 can be chosen; the saved mission and
		// upgrade levels go with them.
		for(int map = 0; map < 50; map++) prefs["Guest_mapActive" + map] = 1;
		Player player = new Player().Saved(prefs).Start();
		player.Do(Player.Guest, "click Area5", "wait 1", "click Map10", "click Next", "wait 1", "click Merc1", "click Merc2", "click Start", "wait 4");
		string screen = FireUntilTheEnd(player);
		Assert.Contains("text ResultTitle: Victory", screen);
		Assert.Contains("text NextMission: Mission Ending", screen);
		Assert.Contains("button Next (disabled)", screen);
	}

	[Fact]
	public void BattleIsLostWhenTheTowerFallsAndTheFieldHoldsItsLimit()
	{
		Player player = new Player().Start();
		player.Do(Player.Guest, "click Area1", "wait 1", "click Next", "wait 1", "click Start", "wait 4");
		string screen = player.Show();
		int most = 0;
		// Up to 30 waits of 5 s, 150 s in all; most keeps the largest enemy count seen on one
		// screen, which must reach exactly 2.
		for(int i = 0; i < 30 && !screen.Contains("ResultTitle"); i++)
		{
			player.Do("wait 5");
			screen = player.Show();
			most = Math.Max(most, Player.Enemies(screen).Count);
		}
		player.End();
		Assert.Contains("text ResultTitle: Defeat", screen);
		Assert.Contains("text TowerHPText: 0 / 1000", screen);
		Assert.Equal(2, most);
	}
}
