/*
 * Holds one row of the upgrade table: identity, unlock conditions, level range and per-level data.
 * Each level has a price and three values whose meaning is set by _leveltype. Load parses a
 * comma-split row in a fixed column order. The other methods read or advance _curLevel, where -1
 * is the level the manager's Reset assigns and its apply passes skip.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class UpgradeLevel
{
	public int _price;
	/// <summary>
	/// Index i pairs with _leveltype[i] and is filled from the i-th value group in Load.
	/// </summary>
	public float[] _value = new float[3];
}

[System.Serializable]
public class UpgradeInfo {

	public int _id;
	public string _name;
	public int _charType;
	public UPGRADETYPE _upgradeType;
	public int _modelType;
	public int _levelLimit;
	public int _waveLimit;
	public int _gamelevelLimit;
	public int _preskillLimit;
	public int _modelLimit;
	public bool _isNotSale;
	public int _target;
	public int _idMerc;		// Upgrade_merc.csv 선택된 용병
	public int _idSkill;	// merc.csv 선택된 스킬
	
	public bool _isInstance;
	public bool _isStackEnable;
	public int _idxStack;
	
	public int _curLevel;
	public int _maxLevel;
	public string _keyName;
	public string _keyInfo;
	public string _iconPath;
	
	public int[] _leveltype = new int[3];
	/// <summary>
	/// Load always fills all ten slots, so level indices must stay below 10.
	/// </summary>
	public UpgradeLevel[] _upLevel = new UpgradeLevel[10];
	
	public UpgradeLevel GetCurLevelInfo()
	{
		// Valid levels run from 0 to _maxLevel - 1. A level of -1 returns null.
		if( _curLevel < 0 || _curLevel >= _maxLevel )
			return null;
		
		return _upLevel[_curLevel];
	}
	
	public UpgradeLevel GetNextLevelInfo()
	{
		// From -1 the next level is slot 0, so an unacquired entry can still show its first
		// purchase. At _maxLevel - 1 there is no next level.
		if( _curLevel >= _maxLevel -1 || _curLevel < -1 )
			return null;
		return _upLevel[_curLevel +1];
	}
	
	public bool Upgrade()
	{
		// At the top level nothing happens, including for instance entries.
		if( _curLevel >= _maxLevel - 1 )
			return false;
		// Instance entries apply an effect and leave _curLevel unchanged, so they can be bought
		// repeatedly. Id 20 adds 500 defence HP, and stackable entries add item _idxStack.
		if( _isInstance )
		{
			if( _id == 20 )
				GameData.Instance().AddDefenceHP(500);
			else if(_isStackEnable )
				GameData.Instance().AddItem(_idxStack);
			return true;	
		}
		
		_curLevel++;
		
		return true;
	}

	/// <summary>
	/// Visible only when the type matches, _charType is not 10, the entry is not maxed and is for
	/// sale, and enough missions are done. A _gamelevelLimit of 0 or 1 also requires _isClear at
	/// that index, while other values add no requirement. Finally the current character must match
	/// unless _charType is -1.
	/// </summary>
	public bool IsViewEnable(UPGRADETYPE i_type)
	{
		if( i_type != _upgradeType )
			return false;
		
		if( _charType == 10 )
			return false;
		
		if( _curLevel >= _maxLevel -1 )
			return false;
		
		if( _isNotSale )
			return false;
		
		if( GameData.Instance()._curMission <  _waveLimit )
			return false;
		
		switch(_gamelevelLimit)
		{
		case 0:
			if( !GameData.Instance()._isClear[0] )
				return false;
			break;
		case 1:
			if( !GameData.Instance()._isClear[1] )
				return false;
			break;
		}
		if( GameData.Instance()._curChar != _charType && _charType != -1 )
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Columns are 22 scalar fields, then 10 prices, then three groups of a level type followed by
	/// 10 values, for 65 in all. Any parse error or short row is caught, logged and returns false,
	/// leaving the fields parsed so far in place.
	/// </summary>
	public bool Load(string[] tag)
	{
		try
		{
			int x = 0;
            int i = 0;
			
			_id = int.Parse(tag[x++]);
			_name = tag[x++];
			_charType = int.Parse(tag[x++]);
			_upgradeType = (UPGRADETYPE) System.Enum.Parse( typeof(UPGRADETYPE),tag[x++]);
			_modelType = int.Parse(tag[x++]);
			_levelLimit = int.Parse(tag[x++]);
			_waveLimit = int.Parse(tag[x++]);
			_gamelevelLimit = int.Parse(tag[x++]);
			_preskillLimit = int.Parse(tag[x++]);
			_modelLimit = int.Parse(tag[x++]);
			_isNotSale = bool.Parse(tag[x++]);
			_target = int.Parse(tag[x++]);
			_idMerc = int.Parse(tag[x++]);
			_idSkill = int.Parse(tag[x++]);
			_isInstance = bool.Parse(tag[x++]);
			_isStackEnable = bool.Parse(tag[x++]);
			_idxStack = int.Parse(tag[x++]);
			_curLevel = int.Parse(tag[x++]);
			_maxLevel = int.Parse(tag[x++]);
			_iconPath = tag[x++];
			
			_keyName = tag[x++];
			_keyInfo = tag[x++];
			
			for( i = 0; i < 10; i++ )
			{
				_upLevel[i] = new UpgradeLevel();
				_upLevel[i]._price = int.Parse(tag[x++]);
			}
			_leveltype[0] = int.Parse(tag[x++]);
			for( i = 0; i < 10; i++ )
				_upLevel[i]._value[0] = float.Parse(tag[x++], CultureInfo.InvariantCulture);
			// Level value2
			_leveltype[1] = int.Parse(tag[x++]);
			for( i = 0; i < 10; i++ )
				_upLevel[i]._value[1] = float.Parse(tag[x++], CultureInfo.InvariantCulture);
			// Level value3
			_leveltype[2] = int.Parse(tag[x++]);
			for( i = 0; i < 10; i++ )
				_upLevel[i]._value[2] = float.Parse(tag[x++], CultureInfo.InvariantCulture);
			
			return true;
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
			return false;
		}
	}
}
