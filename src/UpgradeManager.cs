/*
 * Loads the upgrade table from a text resource into _dicInfo, keyed by id. It also persists each
 * entry's level in PlayerPrefs per account and applies acquired upgrades to skills, mercenaries,
 * the player and defence data. Awake starts the loader coroutine, which ends by resetting all
 * levels and sending UpgradeManagerCreateComplete to the Canvas-tagged object. Most scans walk ids
 * 0 to 149 only, while UpgradeAll walks the whole dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeManager : MonoBehaviour {

	static UpgradeManager _instance;
	private GameData _gameData;
	private Character _player;
	private Character _defence;
	/// <summary>
	/// Keyed by UpgradeInfo._id. A repeated id makes Dictionary.Add throw inside the loading
	/// coroutine.
	/// </summary>
	public Dictionary<int, UpgradeInfo> _dicInfo = new Dictionary<int, UpgradeInfo>();
	
	public UpgradeManager()
	{
	}
	
	void Awake ()
	{
		// The table fills over many frames after this point. Callers should wait for the
		// completion message before reading it.
		_instance = this;
		
		StartCoroutine(LoadUpgradeInfo("TXT/UpgradeInfo2"));
	}
	
	public static UpgradeManager Instance()
	{
		if( _instance == null )
		{
			// Creates the manager lazily from the Prefabs/UpgradeManager resource. Its Awake runs
			// during Instantiate, starting the load.
			GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/UpgradeManager")) as GameObject;
			_instance = go.GetComponent<UpgradeManager>();
			DontDestroyOnLoad(go);
		}
		return _instance;
	}
	
	public void CheckPlayerSkill()
	{
		// Regrants the skill for every weapon entry at level 0 or above, with the difficulty
		// chosen by AddWeaponSkill.
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			UpgradeInfo info = _dicInfo[i];
			if( info._curLevel < 0 || info._upgradeType != UPGRADETYPE.WEAPON)
				continue;
			
			AddWeaponSkill(info);
		}
	}
	
	public UpgradeInfo GetMercInfo(int i_idMerc)
	{
		for( int i = 0; i < 150; i++ )
		{
			// Returns the entry with the lowest id whose _idMerc matches, or null.
			if( _dicInfo.ContainsKey(i) && _dicInfo[i]._idMerc == i_idMerc )
				return _dicInfo[i];
		}
		return null;
	}
	
	public void CheckAllMerc()
	{
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			UpgradeInfo info = _dicInfo[i];
			if( info._curLevel < 0 || info._upgradeType != UPGRADETYPE.MERC)
				continue;
			
			GameData.Instance().AddMerc(info._idMerc);
		}
	}

	public IEnumerator LoadUpgradeInfo(string i_filename)
	{
		// Yielding one frame per row spreads parsing out, so a 100-row table takes about 101
		// frames.
		yield return new WaitForEndOfFrame();
		
		TextAsset txt = (TextAsset) Resources.Load(i_filename);
		if( txt != null )
		{
			string[] strList = txt.text.Split(new char[] {'\n'});
			// Starting at 1 skips the header row.
			for( int i = 1; i < strList.Length; i++ )
			{
				yield return new WaitForEndOfFrame();
				
				string[] tag = strList[i].Split(new char[] {','});
				// A blank line, including one left by a trailing newline, splits into a single
				// field and is skipped.
				if( tag.Length > 1 )
				{
					UpgradeInfo info = new UpgradeInfo();
					// The return value is not checked, so a row that fails partway is still added
					// under whatever _id it parsed.
					info.Load(tag);
					_dicInfo.Add(info._id, info);
				}
			}
			
			// Reset runs before the completion message, so listeners see every level at -1 except
			// id 0, which is at 0.
			Instance().Reset();
			
			GameObject objCanvas = GameObject.FindGameObjectWithTag("Canvas");
			if( objCanvas != null )
				objCanvas.SendMessage("UpgradeManagerCreateComplete", SendMessageOptions.DontRequireReceiver);	
		}
		else
		{
			Debug.Log("LoadObjInfo Load error : " + i_filename);
		}
	}
	
	public void InitUpgradeInfo(int[] i_upgradeLevel)
	{
		for( int i = 0; i < i_upgradeLevel.Length; i++ )
		{
			// The array index is the upgrade id. Ids past the array's end keep their current
			// level.
			if( !_dicInfo.ContainsKey(i) ) continue;
			
			_dicInfo[i]._curLevel = i_upgradeLevel[i];
		}
	}
	
	public void Reset()
	{
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			UpgradeInfo info = _dicInfo[i];
			
			info._curLevel = -1;
		}
		
		// Entry 0 always starts at level 0. This line throws KeyNotFoundException if the table has
		// no id 0.
		_dicInfo[0]._curLevel = 0;
	}
	
	public void Load(string i_account)
	{
		Debug.Log("UpgradeLoad : " + i_account );
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			
			UpgradeInfo info = _dicInfo[i];
			
			// Keys take the form account + "_upLevel" + id, so account "a" and id 5 give
			// "a_upLevel5". A missing key yields -1. Mercenaries and weapon skills are then
			// regranted from the loaded levels.
			info._curLevel = PlayerPrefs.GetInt(i_account+"_upLevel"+i, -1);
		}	
		CheckAllMerc();
		CheckPlayerSkill();
	}
	
	public void Save(string i_account)
	{
		Debug.Log("UpgradeSave : " + i_account );
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			
			UpgradeInfo info = _dicInfo[i];
			
			// Stores -1 for unacquired entries rather than deleting the key, so Load reads them
			// back as -1 either way.
			PlayerPrefs.SetInt(i_account+"_upLevel"+i, info._curLevel);
		}	
	}
	
	public void Delete(string i_account)
	{
		for( int i = 0; i < 150; i++ )
		{
			if( !_dicInfo.ContainsKey(i) ) continue;
			
			// Only keys for ids present in the table are removed.
			PlayerPrefs.DeleteKey(i_account+"_upLevel"+i);
		}	
	}
	
	public int GetInfoCount()
	{
		return _dicInfo.Count;
	}
	
	/// <summary>
	/// Returns the live dictionary, so changes made by a caller alter the manager's table.
	/// </summary>
	public Dictionary<int, UpgradeInfo> GetInfoDic()
	{
		return _dicInfo;
	}
	
	public UpgradeInfo GetInfo(int i_id)
	{
		if( !_dicInfo.ContainsKey(i_id) )
			return null;
		return _dicInfo[i_id];
	}
	
	
	
	/// <summary>
	/// Applies one level value according to its type. Skill stats become the base SkillInfo value
	/// plus the bonus, not the current value plus the bonus, so reapplying gives the same result.
	/// For example, base attack 10 with value 5.7 sets 15, since the cast truncates. PRICE_UP
	/// overwrites this level's price.
	/// </summary>
	private void UpgradeLevel_Merc( UPGRADELEVELTYPE i_type, UpgradeLevel i_level, float i_value, Skill i_skill, SkillInfo i_skillInfo)
	{
		switch(i_type)
		{
		case UPGRADELEVELTYPE.HIREMAN:
			GameData.Instance().AddMerc((int) i_value);
			break;
		case UPGRADELEVELTYPE.BUYWEAPON:
			break;
			
		case UPGRADELEVELTYPE.MISSILEDAMAGE:
			if( i_skill == null )
				break;
			i_skill._info._attackpow = i_skillInfo._attackpow+(int)i_value;
			break;
			
		case UPGRADELEVELTYPE.MISSILERELOADNUM:
			if( i_skill == null )
				break;
			i_skill._info._reload = i_skillInfo._reload+(int)i_value;
			break;
			
		case UPGRADELEVELTYPE.MISSILESHOOTNUM:
			if( i_skill == null )
				break;
			i_skill._info._shootnum = i_skillInfo._shootnum+(int)i_value;
			break;
			
		case UPGRADELEVELTYPE.MISSILESPEED:
			if( i_skill == null )
				break;
			i_skill._info._speed = i_skillInfo._speed+(int)i_value;
			break;
		case UPGRADELEVELTYPE.OBJ_HP:
			break;
			
		case UPGRADELEVELTYPE.UPGRADEINDEX:
			break;
		case UPGRADELEVELTYPE.PRICE_UP:
			i_level._price = (int)i_value;
			break;
		}
	}
	
	private void UpgradeLevel_Weapon( UPGRADELEVELTYPE i_type, UpgradeLevel i_level, float i_value, Skill i_skill, SkillInfo i_skillInfo)
	{
		
	}
	
	/// <summary>
	/// Reads _gameData and _player, which UpgradeAll caches before calling in.
	/// </summary>
	private void UpgradeLevel_Ability ( UPGRADELEVELTYPE i_type, UpgradeLevel i_level, float i_value, Skill i_skill, SkillInfo i_skillInfo)
	{
		switch (i_type)
		{
		case UPGRADELEVELTYPE.REPAIR:
			// REPAIR adds 500 HP, capped at the maximum.
			_gameData._defenceHP += 500;
			if( _gameData._defenceHP > _gameData._defenceHPMax )
				_gameData._defenceHP = _gameData._defenceHPMax;
			break;
		case UPGRADELEVELTYPE.CASTLE_HP:
			// Max HP becomes 1000 + value, and current HP shifts by the same change. For example,
			// max 1200 with value 500 gives x = 300, so max becomes 1500 and HP rises by 300.
			int x = (int)(i_value + 1000) - _gameData._defenceHPMax;
			_gameData._defenceHPMax = (int)(i_value + 1000);
			_gameData._defenceHP += x;
			break;
		case UPGRADELEVELTYPE.AUTOREPAIR:
			_gameData._defenceHPRegen = (int)i_value;
			break;
		
		case UPGRADELEVELTYPE.SPRITE:
			break;
		case UPGRADELEVELTYPE.UISPRITE:
			break;
		case UPGRADELEVELTYPE.GOLDMINERATE:
			GameManager.Instance()._goldRate = i_value;
			break;
		case UPGRADELEVELTYPE.CRITICALRATE:
			if( _player != null )
				_player._criticalRate = 5.0f + i_value;
			break;
		case UPGRADELEVELTYPE.REDUCERELOAD:
			if( _player != null )
				_player._reduceReload = i_value;
			break;
		case UPGRADELEVELTYPE.PIERCERATE:
			if( _player != null )
				_player._pierceRate = i_value;
			break;
		case UPGRADELEVELTYPE.KNOCKBACKPOWER:
			if( _player != null )
				_player._knockbackPowerRate = i_value;
			break;
		}
	}
	
	private void UpgradeMerc(UpgradeInfo i_info, UpgradeLevel i_level)
	{
		if( i_info == null )
			return;
		
		Skill skill = null;
		SkillInfo skillInfo = null;
		
		// Only the mercenary's first skill is upgraded. The stats are rebuilt from its base
		// SkillInfo, fetched by id, and Init runs after all three values are applied.
		Character merc = GameManager.Instance().GetMerc(i_info._idMerc);
		if( merc != null && merc._skill != null && merc._skill.Length > 0)
		{
			skill = merc._skill[0];
			skillInfo = SkillManager.Instance().Get(merc._skill[0]._info._id);
		}
		
		for( int i = 0; i < 3; i++ )
		{
			// The casts read each _leveltype number as an UPGRADELEVELTYPE value.
			UpgradeLevel_Merc((UPGRADELEVELTYPE)i_info._leveltype[i], i_level, i_level._value[i], skill, skillInfo);
		}
		
		if( skill != null )
			skill.Init();
	}
	
	/// <summary>
	/// Finds the player's skill whose info id equals the entry's _idSkill. Returns null when there
	/// is no player or no match.
	/// </summary>
	private Skill GetPlayerSkill(UpgradeInfo i_info)
	{
		if( _player != null && _player._skill != null )
		{
			for( int i = 0; i < _player._skill.Length; i++ )
			{
				if( _player._skill[i] != null && _player._skill[i]._info._id == i_info._idSkill )
				{
					return _player._skill[i];
				}
			}
		}
		return null;
	}
	
	private void UpgradeWeapon(UpgradeInfo i_info, UpgradeLevel i_level)
	{
		// Grants the skill through GameData before looking it up on the player. The values then go
		// through the mercenary handler, which covers the skill stat types.
		AddWeaponSkill(i_info);
			
		Skill skill = GetPlayerSkill(i_info);
		SkillInfo skillInfo = (skill != null) ? SkillManager.Instance().Get(skill._info._id) : null;
		for( int i = 0; i < 3; i++ )
		{
			UpgradeLevel_Merc((UPGRADELEVELTYPE)i_info._leveltype[i], i_level, i_level._value[i], skill, skillInfo);
		}
		if( skill != null )
			skill.Init();
	}
	
	private void AddWeaponSkill(UpgradeInfo i_info)
	{
		// The game-level limit picks the difficulty: -1 gives EASY, 0 gives NORMAL and 1 gives
		// HARD. Any other value grants nothing.
		switch(i_info._gamelevelLimit)
		{
		case -1:
			GameData.Instance().AddSkill(i_info._idSkill, LEVEL.EASY);
			break;
		case 0:
			GameData.Instance().AddSkill(i_info._idSkill, LEVEL.NORMAL);
			break;
		case 1:
			GameData.Instance().AddSkill(i_info._idSkill, LEVEL.HARD);
			break;
		}
	}
	
	private void UpgradeAbility(UpgradeInfo i_info, UpgradeLevel i_level)
	{		
		// Abilities do not touch skills, so null is passed for both.
		Skill skill = null;
		SkillInfo skillInfo = null;
		
		for( int i = 0; i < 3; i++ )
		{
			UpgradeLevel_Ability((UPGRADELEVELTYPE)i_info._leveltype[i], i_level, i_level._value[i], skill, skillInfo);
		}
	}
	
	public void UpgradeAll()
	{
		// These caches must be filled before the per-type handlers run, since those handlers read
		// the fields.
		_gameData = GameData.Instance();
		_player = GameManager.Instance()._player;
		_defence = GameManager.Instance()._defence;
		
		UpgradeInfo info;
		UpgradeLevel lInfo;

		foreach( KeyValuePair<int, UpgradeInfo> valuePair in _dicInfo )
		{
			info = valuePair.Value;
			
			// Skips null entries, levels below 0 and character type 10. Entries whose level has no
			// data are skipped below. ITEM, GOLD and CRYSTAL have no effect here.
			if( info == null || info._curLevel < 0 || info._charType == 10)
				continue;

			lInfo = info.GetCurLevelInfo();
			if( lInfo == null )
				continue;
			
			switch (info._upgradeType) 
			{
			case UPGRADETYPE.WEAPON:
				UpgradeWeapon(info, lInfo);
				break;
			case UPGRADETYPE.MERC:
				UpgradeMerc(info, lInfo);
				break;
			case UPGRADETYPE.ABILITY:
				UpgradeAbility(info, lInfo);
				break;
			case UPGRADETYPE.ITEM:
				break;
			case UPGRADETYPE.GOLD:
				break;
			case UPGRADETYPE.CRYSTAL:
				break;
			}
		}
	}
	
	void Update () {
	
	}
}
