/*
 * Each test starts from a reset game. xUnit builds a new test object per test, so the GameTest
 * constructor runs first. It points PlayerPrefs at a new temp file, clears the prefs, registers
 * prefabs, drops any pending level and initialises a new GameData. Parallel runs are turned off
 * because these tests share process-wide state: the environment variable, PlayerPrefs, GameData
 * and the Engine statics. The Rules tests cover upgrade levels, stacked items, a save and load
 * round trip, and going back between scenes.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean game: PlayerPrefs in a file of its own, a new GameData, the host's prefabs.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		// The file is set first, then PlayerPrefs is reloaded and emptied, so no prefs from an
		// earlier test carry over.
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
		PlayerPrefs.Reload();
		PlayerPrefs.DeleteAll();
		Prefabs.Register();
		// Clearing this keeps a level queued by an earlier test from being seen by the scene test.
		Engine.PendingLevel = null;
		new GameData().InitGameData();
	}

	/// <summary>Runs frames of the player loop.</summary>
	protected static void Frames(int i_count)
	{
		for(int i = 0; i < i_count; i++) Engine.Frame();
	}
}

public class Rules : GameTest
{
	[Fact]
	public void UpgradeRaisesTheLevelUntilTheTop()
	{
		UpgradeInfo info = new UpgradeInfo { _curLevel = -1, _maxLevel = 2 };
		for(int i = 0; i < 10; i++) info._upLevel[i] = new UpgradeLevel { _price = 100 * i };
		// A level of -1 means nothing is owned yet, so the next level is entry 0 (price 0) and
		// there is no current level.
		Assert.Equal(0, info.GetNextLevelInfo()._price);
		Assert.Null(info.GetCurLevelInfo());
		// The level steps from -1 to 0 to 1. At 1, with a maximum of 2, there is no next level and
		// Upgrade returns false, leaving the level at 1.
		Assert.True(info.Upgrade());
		Assert.True(info.Upgrade());
		Assert.Equal(100, info.GetCurLevelInfo()._price);
		Assert.Null(info.GetNextLevelInfo());
		Assert.False(info.Upgrade());
		Assert.Equal(1, info._curLevel);
	}

	[Fact]
	public void StackableItemGoesIntoItsSlotWithoutALevel()
	{
		UpgradeInfo info = new UpgradeInfo { _curLevel = -1, _maxLevel = 1, _isInstance = true, _isStackEnable = true, _idxStack = 3 };
		// An instance item adds one to the count in its stack slot on each Upgrade. Two calls give
		// a count of 2, and its own level stays -1.
		Assert.True(info.Upgrade());
		Assert.True(info.Upgrade());
		Assert.Equal(2, GameData.Instance()._itemSkill[3]._count);
		Assert.Equal(-1, info._curLevel);
	}

	[Fact]
	public void SavedAccountLoadsBack()
	{
		GameData data = GameData.Instance();
		data._curAccount = "Tom";
		data._curMoney = 1234;
		data._mapdata[3]._isDiffClear[1] = true;
		data._missionMax[0] = 50;
		data._itemSkill[2]._count = 7;
		data.Save();

		// Reloading from the file makes Load read what Save wrote, not values still in memory.
		PlayerPrefs.Reload();
		GameData loaded = new GameData();
		loaded.InitGameData();
		Assert.True(loaded.Load("Tom"));
		Assert.Equal(1234, loaded._curMoney);
		// Neither the star count nor the cleared flag was set directly; the test expects Load to
		// derive them from the clear flags and the mission maximum.
		Assert.Equal(2, loaded._mapdata[3]._starCount);
		Assert.Equal(7, loaded._itemSkill[2]._count);
		Assert.True(loaded._isClear[0]);
		Assert.False(loaded.Load("Nobody"));
	}

	[Fact]
	public void SceneManagerGoesBackToThePreviousScene()
	{
		SceneManager sm = new GameObject("GameManager").AddComponent<SceneManager>();
		sm.ChangePrevScene(SCENETYPE.MISSION);
		Assert.Equal(SCENETYPE.MISSION, sm.GetCurrentScene());
		sm.ChangeNextScene(SCENETYPE.SHOP);
		// After a move forward, going back returns to MISSION regardless of the argument, and
		// queues the level "Mission".
		sm.ChangePrevScene(SCENETYPE.MAIN);
		Assert.Equal(SCENETYPE.MISSION, sm.GetCurrentScene());
		Assert.Equal("Mission", Engine.PendingLevel);
	}
}
