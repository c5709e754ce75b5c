/*
 * Drives the host through the title, guest login, the mission map and exit, starting from saves
 * made by Progress. Progress marks the first play done, sets the mission maximum for the first
 * area and flags the given maps as active. Most checks read the last screen. The map test instead
 * cuts the output before its last "scene " so it can read the screen before that one.
 */
using Xunit;

/// <summary>Jobs 1, 2, 7 and 13: start, guest play, the mission map, exit; and the map's rules.</summary>
public class Title
{
	static Dictionary<string, object> Progress(int i_missionMax, params int[] i_activeMaps)
	{
		Dictionary<string, object> prefs = new Dictionary<string, object> { { "Guest_isFirstPlay", 0 }, { "Guest_missionMax0", i_missionMax } };
		// Only the listed maps are active; any other map key is left out of the save.
		foreach(int map in i_activeMaps) prefs["Guest_mapActive" + map] = 1;
		return prefs;
	}

	const string Guest = Player.Guest;

	[Fact]
	public void StartLoadsTheManagersAndOpensTheTitle()
	{
		Player player = new Player();
		string screen = player.Play("show");
		Assert.StartsWith("scene Main2", screen);
		Assert.Contains("button Guest", screen);
		Assert.DoesNotContain("error", player.Errors, StringComparison.OrdinalIgnoreCase);
		Assert.DoesNotContain("EXCEPTION", player.Errors);
	}

	[Fact]
	public void GuestPlaysAndIsSaved()
	{
		Player player = new Player();
		// With a new prefs file, logging in as a guest must land on the mission screen and write
		// the first-play key.
		string output = player.Play(Guest, "show");
		Assert.StartsWith("scene Mission", Player.LastScreen(output));
		Assert.True(player.Prefs().ContainsKey("Guest_isFirstPlay"));
	}

	[Fact]
	public void MapIsPickedWithADifficultyAndBackLeadsToTheTitle()
	{
		Dictionary<string, object> prefs = Progress(3, 1, 2, 3, 4);
		// Clearing the easy difficulty of map 1 is expected to show Map2 with one star.
		prefs["Guest_mapDifClear0_1"] = 1;
		Player player = new Player().Saved(prefs);
		string output = player.Play(Guest, "click Area1", "wait 1", "click Map3", "click Easy", "wait 0.5", "show", "click Back", "wait 0.5", "click Back", "wait 1", "show");
		// Dropping the text from the last "scene " onward leaves the map screen shown before the
		// two Back clicks.
		string map = Player.LastScreen(output.Substring(0, output.LastIndexOf("scene ")));
		Assert.Contains("text Title: Harbour", map);
		Assert.Contains("toggle Easy on", map);
		Assert.Contains("button Map5\n", map);
		Assert.Contains("button Map2 [Star1]", map);
		Assert.Contains("button Map6 (disabled) [Lock]", map);
		Assert.StartsWith("scene Main2", Player.LastScreen(output));
	}

	[Fact]
	public void ExitQuitsTheGame()
	{
		string output = new Player().Play("click Exit", "wait 0.5", "click OK", "wait 1", "show");
		// After the exit is confirmed, the host prints "quit" last, and no show prints a scene.
		Assert.EndsWith("quit\n", output);
		Assert.DoesNotContain("scene", output);
	}

	[Fact]
	public void AreaStaysLockedUntilTheEasyMissionsBeforeItAreCleared()
	{
		// A mission maximum of 9 with only map 1 active unlocks area 2 but not area 3, whose name
		// stays hidden as "?".
		string screen = Player.LastScreen(new Player().Saved(Progress(9, 1)).Play(Guest, "wait 1", "show"));
		Assert.Contains("button Area2\n", screen);
		Assert.Contains("button Area3 (disabled)", screen);
		Assert.Contains("text Area3Name: ?", screen);
	}

	[Fact]
	public void DifficultyOpensOnlyOnceTheOneBeforeIsCleared()
	{
		// 48 versus 49 is the boundary: at 48, Normal is still disabled; at 49, Normal opens and
		// Hard stays disabled.
		string screen = Player.LastScreen(new Player().Saved(Progress(48)).Play(Guest, "click Area1", "wait 1", "show"));
		Assert.Contains("toggle Normal off (disabled)", screen);
		screen = Player.LastScreen(new Player().Saved(Progress(49)).Play(Guest, "click Area1", "wait 1", "show"));
		Assert.Contains("toggle Normal on\n", screen);
		Assert.Contains("toggle Hard off (disabled)", screen);
	}

	[Fact]
	public void RightArrowRefusesWhileTheNextAreasFirstMapIsLocked()
	{
		// With map 10 inactive, Right stays on the first area; with it active, the next area
		// opens, and its first map is number 11.
		string screen = Player.LastScreen(new Player().Saved(Progress(9)).Play(Guest, "click Area1", "wait 1", "click Right", "wait 0.5", "show"));
		Assert.Contains("text Title: Harbour", screen);
		screen = Player.LastScreen(new Player().Saved(Progress(9, 10)).Play(Guest, "click Area1", "wait 1", "click Right", "wait 0.5", "show"));
		Assert.Contains("text Title: Old Town", screen);
		Assert.Contains("text Map1Number: 11", screen);
	}
}
