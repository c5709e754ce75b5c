/*
 * Checks the game's text tables by loading them with the same per-row Load methods the game uses,
 * then cross-checking ids, resources and text keys between them. Rows turns a table into
 * comma-split lines, and Load builds one object per line, failing with the table name and the
 * line's first field when a row is refused. The four shared tables are read once, when the class
 * is first used, and every test reads from them. The culture test reloads its own copies instead.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules the tables keep, read through the game's own loaders.</summary>
public class Data
{
	static IEnumerable<string[]> Rows(string i_table, int i_skip)
	{
		// Header lines are skipped before the filter, so they count even when blank. The filter
		// then drops lines with one field or fewer, such as the empty string after a final
		// newline.
		return ((TextAsset)Resources.Load("TXT/" + i_table)).text.Split('\n').Skip(i_skip).Select(l => l.Split(',')).Where(t => t.Length > 1);
	}
	static List<T> Load<T>(string i_table, int i_skip, Func<T, string[], bool> i_load) where T : new()
	{
		// The row's first field goes into the failure message, so a bad row can be found in the
		// table.
		return Rows(i_table, i_skip).Select(tag => { T info = new T(); Assert.True(i_load(info, tag), i_table + " " + tag[0]); return info; }).ToList();
	}
	static readonly List<ObjInfo> _objs = Load<ObjInfo>("ObjInfo2", 1, (o, t) => o.Load(t));
	static readonly List<SkillInfo> _skills = Load<SkillInfo>("SkillInfo", 1, (o, t) => o.Load(t));
	static readonly List<UpgradeInfo> _upgrades = Load<UpgradeInfo>("UpgradeInfo2", 1, (o, t) => o.Load(t));
	/// <summary>
	/// The campaign wave table is read after two header lines; the other tables are read after one.
	/// </summary>
	static readonly List<WaveInfo> _waves = Load<WaveInfo>("WaveInfo_campaign", 2, (o, t) => o.Load(t));

	[Fact]
	public void EverySkillNamedExistsAndEveryCharacterHasItsAnimations()
	{
		HashSet<int> skills = _skills.Select(s => s._id).ToHashSet();
		foreach(ObjInfo o in _objs)
		{
			// Negative entries in a character's skill list are not checked; every other one must
			// be a skill id in the table.
			Assert.All(o._skill.Where(id => id >= 0), id => Assert.Contains(id, skills));
			Assert.NotNull(o._animcontrol);
		}
		// These fixed ids must be in the skill table whether or not any character names them.
		Assert.All(new[] { 51, 52, 53, 54, 56, 57 }, id => Assert.Contains(id, skills));
		Assert.All(_upgrades.Where(u => u._idSkill >= 0), u => Assert.Contains(u._idSkill, skills));
		// A sound value of "0" is skipped. Any other value must load as a resource.
		Assert.All(_skills.SelectMany(s => new[] { s._sndHit, s._sndShoot }).Where(p => p != "0"), p => Assert.NotNull(Resources.Load(p)));
	}

	[Fact]
	public void TablesReadTheSameWhereTheDeviceWritesADecimalComma()
	{
		CultureInfo device = CultureInfo.CurrentCulture;
		// With this culture the decimal separator is a comma, so loaders that parsed numbers by
		// the device culture would misread "1.2".
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// Fresh loads are needed here, since the static tables were already parsed under the
		// device culture.
		ObjInfo hero = Load<ObjInfo>("ObjInfo2", 1, (o, t) => o.Load(t))[0];
		SkillInfo pistol = Load<SkillInfo>("SkillInfo", 1, (o, t) => o.Load(t))[0];
		UpgradeInfo reload = Load<UpgradeInfo>("UpgradeInfo2", 1, (o, t) => o.Load(t)).Single(u => u._id == 34);
		// The culture is restored before the asserts, so a failing assert does not leave it
		// changed for later tests.
		CultureInfo.CurrentCulture = device;
		Assert.Equal(new Vector2(1.2f, 1.3f), hero._vShoot);
		Assert.Equal(1.5f, pistol._reloadtime);
		Assert.Equal(0.1f, reload._upLevel[0]._value[0]);
	}

	[Fact]
	public void EveryMissionSpawnsKnownEnemiesEnoughToWin()
	{
		Assert.Equal(50, _waves.Count);
		HashSet<int> ids = _objs.Select(o => o._id).ToHashSet();
		foreach(WaveInfo w in _waves)
		{
			for(int slot = 0; slot < w._spawn.Length; slot++)
				if(w._spawn[slot] > 0) Assert.Contains(101 + slot, ids);
			// The number of kills to win must be between 1 and the total spawned. For example,
			// spawns {3, 0, 2} allow 1 to 5.
			Assert.InRange(w._count, 1, w._spawn.Sum());
			Assert.True(w._limit > 0);
		}
	}

	[Fact]
	public void EveryTextKeyIsInTheLanguageFile()
	{
		string src = Path.Combine(AppContext.BaseDirectory, "../../../../src");
		// The regex finds only keys passed as a single string literal. Keys built at run time are
		// listed by hand below: AREA1–5, LETTER1–5, SCENARIO_TITLE1–5, TIP_01–04,
		// PRICE_CRYSTAL1–6, WIN, LOSE, and each upgrade's name and info keys.
		IEnumerable<string> keys = Directory.GetFiles(src, "*.cs").SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetTextValue\\s*\\(\\s*\"(\\w+)\"\\s*\\)").Select(m => m.Groups[1].Value))
			.Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { "AREA" + i, "LETTER" + i, "SCENARIO_TITLE" + i }))
			.Concat(Enumerable.Range(1, 4).Select(i => "TIP_0" + i)).Concat(Enumerable.Range(1, 6).Select(i => "PRICE_CRYSTAL" + i))
			.Concat(new[] { "WIN", "LOSE" }).Concat(_upgrades.SelectMany(u => new[] { u._keyName, u._keyInfo }));
		// A key passes when the lookup returns non-null.
		Assert.All(keys, k => Assert.NotNull(SmartLocalization.LanguageManager.Instance.GetTextValue(k)));
	}

	[Fact]
	public void TheFirstWeaponIsOwnedAndTheShopOpensWithRowsToSell()
	{
		Assert.Equal(0, _upgrades.Single(u => u._id == 0)._curLevel);
		foreach(UPGRADETYPE tab in new[] { UPGRADETYPE.WEAPON, UPGRADETYPE.MERC, UPGRADETYPE.ABILITY, UPGRADETYPE.ITEM, UPGRADETYPE.GOLD, UPGRADETYPE.CRYSTAL })
			Assert.Contains(_upgrades, u => u._upgradeType == tab && u._gamelevelLimit == -1);
		Assert.All(_upgrades.Where(u => u._upgradeType == UPGRADETYPE.MERC), u => Assert.Contains(_objs, o => o._id == u._idMerc));
		GameData data = new GameData();
		data.InitGameData();
		for(int slot = 0; slot < 6; slot++)
			Assert.Contains(_upgrades, u => u._id == data._itemSkill[slot]._idUpgrade && u._upgradeType == UPGRADETYPE.ITEM && u._isStackEnable && u._idxStack == slot);
	}
}
