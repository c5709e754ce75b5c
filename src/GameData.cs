/*
 * Holds one account's saved progress, including money, crystals, item slot counts, per-map unlock
 * and clear flags, per-difficulty best missions, tower HP and an ad click counter, and stores it
 * in PlayerPrefs under keys that start with the account name. Login resets everything with
 * InitGameData, then Load overwrites it from saved keys, InitFirstPlay grants the starting bonus,
 * and Save writes it back. EndGame turns a finished match into money, stars and unlocks. The
 * static instance is replaced by whichever GameData was constructed last.
 */
using UnityEngine;
using System.Collections.Generic; // 이거 안했더니 에러 남

[System.Serializable]
public class GameData
{
	/// //////////////////////////////
	// 변 수
	/// //////////////////////////////
	public int _curMission; // 현재 스테이지 (미션)
	public int _curMoney; // 현재 돈
	public int _curCrystal; // 현재 크리스탈

	public bool _isFirstPlay = true;

	public bool _isAutoShot; // 자동 발사 On/Off
	public int _curChar; // 현재 선택한 캐릭터.

	public MapData[] _mapdata; // 맵에 대한 정보
	/// <summary>
	/// Highest cleared mission index per difficulty. The constructor starts EASY at 0 and the
	/// others at -1.
	/// </summary>
	public int[] _missionMax = new int[3];

	/// <summary>
	/// Ten slots. InitGameData sets skill and upgrade ids only for slots 0 to 5; the rest keep zero
	/// ids.
	/// </summary>
	public Item[] _itemSkill = new Item[10];

	public List<int> _listMerc = new List<int>();

	public List<int> _listSkill_E = new List<int>();
	public List<int> _listSkill_N = new List<int>();
	public List<int> _listSkill_H = new List<int>();

	public int _defenceHPRegen;		// 타워의 초당 회복양.

	public bool[] _isClear = new bool[3];

	public string _curAccount = "Guest";
	public int _gold; // 현재 인게임에서 보유한 돈
	public int _goldFirst; // 최초 클리어 시 지급될 돈

	public int _defenceHP = 1000;	// 타워의 잔여 HP
	public int _defenceHPMax = 1000; // 타워의 최대 HP

	public bool _isLoaded;

	public bool _isLogin;

	public bool _isPurchageCrystal; // 크리스탈을 구입햇는지 아닌지

	public bool _isBaricadeOn; // 바리케이트가 존재하는지
	public int _baricadeHP; // 바리케이트 체력

	public int _clickCountUnityAds;

	/// //////////////////////////////
	/// 함 수
	/// //////////////////////////////
	private static GameData _instance = null;
	public GameData()
	{
		// Any new GameData, including one made by deserialization, becomes the instance that
		// Instance() returns.
		_instance = this;
		for(int i = 0; i < 3; ++i)
		{
			_missionMax[i] = -1;
		}
		_missionMax[0] = 0;
	}
	/// <summary>
	/// Replaces every item slot and map entry with new objects, so all counts and clear flags are
	/// lost unless Load runs afterwards. An existing _mapdata array is reused but emptied.
	/// </summary>
	public void InitGameData()
	{
		for(int i = 0; i < _itemSkill.Length; ++i)
		{
			_itemSkill[i] = new Item();
		}

		_itemSkill[0]._idUpgrade = 26;
		_itemSkill[0]._idSkill = 57;

		_itemSkill[1]._idUpgrade = 53;
		_itemSkill[1]._idSkill = 51;		// 지뢰

		_itemSkill[2]._idUpgrade = 55;	// 화살
		_itemSkill[2]._idSkill = 53;

		_itemSkill[3]._idUpgrade = 54;	// 수류탄
		_itemSkill[3]._idSkill = 52;

		_itemSkill[4]._idUpgrade = 57;	// 미사일 
		_itemSkill[4]._idSkill = 54;

		_itemSkill[5]._idUpgrade = 65;	// 스톰트루퍼 소환.
		_itemSkill[5]._idSkill = 56;

		if(null == _mapdata)
		{
			_mapdata = new MapData[100];
		}
		for (int i = 0; i < _mapdata.Length; ++i)
		{
			_mapdata[i] = new MapData();
		}
		_mapdata[0]._isActive = true;

		_curMission = 0;
		_curCrystal = 99998888;
		_curMoney = 99998888;
		// A negative value tells GameManager.StartGame to take the tower's own HP instead of
		// forcing this one onto it.
		_defenceHP = -1;
		_defenceHPMax = 1000;  // 진짜.
		_defenceHPRegen = 0;
	}

	/// <summary>
	/// Runs only for a logged-in account that has not had its first play yet. It gives 10 mines to
	/// slot 1 once, and Save keeps the cleared flag.
	/// </summary>
	public void InitFirstPlay()
	{
		if(_isFirstPlay == false)
			return;

		if(_isLogin == false)
			return;

		_itemSkill[1]._count += 10;		// 지뢰

		_isFirstPlay = false;
	}

	public static GameData Instance()
	{
		if(null == _instance)
		{
			_instance = new GameData();
		}
		return _instance;
	}

	public void Login(string i_strAccount, bool i_isLogin)
	{
		Debug.Log("GameManager.Login : " + i_strAccount + " : " + i_isLogin);
		InitGameData();
		_isLogin = i_isLogin;
		_curAccount = i_strAccount;

		// Load returns false when the account has no saved key. Upgrades are then loaded only
		// through a migrated GUEST save inside Load.
		if(Load(_curAccount))
		{
			UpgradeManager.Instance().Load(_curAccount);
		}
		InitFirstPlay();
		// Saving right away writes the defaults or the migrated data under the new account name.
		Save();
	}

	public MapData GetMapData(int i_map)
	{
		// Clamps to the 0..49 range that Load and Save persist: -3 gives map 0, 70 gives map 49.
		if(i_map < 0)
		{
			i_map = 0;
		}
		if(i_map >= 50)
		{
			i_map = 49;
		}
		return _mapdata[i_map];
	}

	public void AddItem(int i_idxSlot)
	{
		if(i_idxSlot < 0 || i_idxSlot >= _itemSkill.Length)
			return;

		_itemSkill[i_idxSlot]._count++;
	}

	/// <summary>
	/// Only the upper bound is enforced. A negative i_hp lowers HP with no floor.
	/// </summary>
	public void AddDefenceHP(int i_hp)
	{
		_defenceHP += i_hp;
		if(_defenceHP > _defenceHPMax)
		{
			_defenceHP = _defenceHPMax;
		}
	}

	public void AddBaricade()
	{
		if(_isBaricadeOn == true)
		{
			return;
		}
		// HP comes from ObjInfo 51's health; a second call while the barricade is up does not
		// refill it.
		_isBaricadeOn = true;
		ObjInfo objInfo = ObjManager.Instance().GetObjInfo(51);
		_baricadeHP = objInfo._health;
	}

	/// <summary>
	/// Returns the stored list itself, so AddSkill and callers change saved data directly.
	/// </summary>
	public List<int> GetSkillList(LEVEL i_level)
	{
		switch (i_level)
		{
			case LEVEL.EASY:
				return _listSkill_E;

			case LEVEL.NORMAL:
				return _listSkill_N;

			case LEVEL.HARD:
				return _listSkill_H;

			default:
				return null;
		}
	}

	public bool AddSkill(int i_idSkill, LEVEL i_level)
	{
		List<int> listSkill = GetSkillList(i_level);
		if(listSkill == null)
		{
			return false;
		}
		// Duplicate ids are refused and reported as false.
		if(listSkill.Contains(i_idSkill))
			return false;
		listSkill.Add(i_idSkill);
		return true;
	}

	public bool AddMerc(int i_idMerc)
	{
		if(_listMerc.Contains(i_idMerc))
			return false;
		_listMerc.Add(i_idMerc);

		return true;
	}

	public void EndGame(bool i_isWin, LEVEL i_curDifficulty)
	{
		if( i_isWin == true)
		{
			// The mission index is taken from GameManager's current wave, not from any argument.
			_curMission = GameManager.Instance()._curWave;
			int index = (int)i_curDifficulty;

			// This check runs before the flag is set further down. Stars and first-clear gold
			// therefore apply only on the first clear of this difficulty. Stars are the highest
			// difficulty cleared + 1, e.g. HARD gives 3.
			if(_mapdata[_curMission]._isDiffClear[index] == false)
			{
				_mapdata[_curMission]._starCount = Mathf.Max(_mapdata[_curMission]._starCount, (int)i_curDifficulty + 1);
			}

			WaveInfo wave = WaveManager.Instance().Get(_curMission);
			if(wave != null)
			{
				int getGoldFirst = 0;
				// Repeat gold stops once _missionMax for this difficulty had reached the last
				// mission, 49, at the last Load.
				int getGold_RE = _isClear[index] ? 0 : wave._gold[index];

				if(_mapdata[_curMission]._isDiffClear[index] == false)
				{
					GameManager.Instance()._isFirstClear = true;
					getGoldFirst = wave._goldFirst[index];
				}

				// Example: repeat gold 100, first-clear gold 300 and 50 earned in game give 450 on
				// the first clear of that difficulty and 150 after it.
				_curMoney += getGold_RE + getGoldFirst + GameManager.Instance()._moneyInGame;
			}

			_mapdata[_curMission]._isDiffClear[index] = true;
			// Unlocks the next map; the clear flag set just above blocks the first-clear rewards
			// next time.
			_mapdata[_curMission + 1]._isActive = true;
			_missionMax[index] = Mathf.Max(_missionMax[index], _curMission);

		}
		else
		{
			// A loss still keeps the gold earned during the match.
			_curMoney += GameManager.Instance()._moneyInGame;
		}
		Save();
	}

	private bool LoadBoolVar(string i_key)
	{
		// A missing key reads as 0, which gives false.
		return (PlayerPrefs.GetInt(i_key) == 1) ? true : false;
	}

	private void SaveBoolVar(string i_key, bool i_isValue)
	{
		PlayerPrefs.SetInt(i_key, i_isValue ? 1 : 0);
	}

	public bool Load(string i_account)
	{
		if(false == PlayerPrefs.HasKey(i_account + "_isFirstPlay"))
		{
			// 저장된 데이터가 없음.
			// XX Gest 일경우 값을 초기화.. 라는 구문이 추가됨.
			Debug.Log("SaveFileChange1");
			// A logged-in non-GUEST account with no save takes over any GUEST save. It loads
			// GUEST's data and upgrades, then deletes the GUEST keys, and Login saves the data
			// under the new account.
			if(_isLogin == true && !i_account.Equals("GUEST"))
			{
				if(PlayerPrefs.HasKey("GUEST_isFirstPlay"))
				{
					Load("GUEST");
					UpgradeManager.Instance().Load("GUEST");
					Delete("GUEST");   
				}
			}
			else
			{
				_isFirstPlay = true;
				 
				// 타워 체력 최대로
				_defenceHP = 1000;
			}
			return false;
		}

		Debug.Log("Data Load : " + _curAccount);
		_isFirstPlay = LoadBoolVar(i_account + "_isFirstPlay");
		_isPurchageCrystal = LoadBoolVar(i_account + "_isPurchageCrystal");
		_curMission = PlayerPrefs.GetInt(i_account + "_curMission");
		_curMoney = PlayerPrefs.GetInt(i_account + "_curMoney");
		_curCrystal = PlayerPrefs.GetInt(i_account + "_curCrystal");

		for(int i = 0; i < _itemSkill.Length; ++i)
		{
			if(_itemSkill[i] != null)
			{
				_itemSkill[i]._count = PlayerPrefs.GetInt(i_account + "_itemSkill" + i);
			}
		}

		// Stars come from the highest difficulty cleared. Clear flags for EASY and HARD give 3.
		for(int i = 0; i < 50; ++i)
		{
			_mapdata[i]._isActive = LoadBoolVar(i_account + "_mapActive" + i);
			_mapdata[i]._isDiffClear[0] = LoadBoolVar(i_account + "_mapDifClear0_" + i);
			_mapdata[i]._isDiffClear[1] = LoadBoolVar(i_account + "_mapDifClear1_" + i);
			_mapdata[i]._isDiffClear[2] = LoadBoolVar(i_account + "_mapDifClear2_" + i);
			if (_mapdata[i]._isDiffClear[2])
				_mapdata[i]._starCount = 3;
			else if (_mapdata[i]._isDiffClear[1])
				_mapdata[i]._starCount = 2;
			else if (_mapdata[i]._isDiffClear[0])
				_mapdata[i]._starCount = 1;
			else 
				_mapdata[i]._starCount = 0;
		}
		_mapdata[0]._isActive = true;		// 0번 맵은 항상 활성화 시켜준다...

		for(int i = 0; i < 3; ++i)
		{
			_missionMax[i] = PlayerPrefs.GetInt(i_account + "_missionMax" + i);
			// A difficulty counts as fully cleared once its best mission reaches 49; EndGame then
			// pays no repeat gold for it.
			_isClear[i] = _missionMax[i] >= 49 ? true : false;
		}

		_defenceHP = PlayerPrefs.GetInt(i_account + "_defenceHP");
		_defenceHPMax = PlayerPrefs.GetInt(i_account + "_defenceHPMax");

		// A stored HP of 0 or less, or a missing key, restores full HP, using 1000 if the max is
		// also unset.
		if(_defenceHP <= 0)
		{
			if(_defenceHPMax <= 0)
			{
				_defenceHPMax = 1000;
			}
			_defenceHP = _defenceHPMax;
		}

		_clickCountUnityAds = PlayerPrefs.GetInt(i_account + "_adClickCount");

		int lastdate = PlayerPrefs.GetInt(i_account + "_day"); 
		// Only the day of the month is compared, so the counter resets when the saved day number
		// differs from today's.
		if (lastdate != System.DateTime.Today.Day)
		{
			_clickCountUnityAds = 0;
		}

		_isLoaded = true;
		Debug.Log("Loading Data Complete");

		return true;
	}

	public void Save()
	{
		// Nothing is written when the account name is empty.
		if(_curAccount == string.Empty)
			return;

		Debug.Log("Data Save : " + _curAccount);

		SaveBoolVar(_curAccount + "_isFirstPlay", _isFirstPlay);
		SaveBoolVar(_curAccount + "_isPurchageCrystal", _isPurchageCrystal);
		PlayerPrefs.SetInt(_curAccount + "_curMission", _curMission);
		PlayerPrefs.SetInt(_curAccount + "_curMoney", _curMoney);
		PlayerPrefs.SetInt(_curAccount + "_curCrystal", _curCrystal);

		for(int i = 0; i < _itemSkill.Length; ++i)
		{
			if(_itemSkill[i] != null)
			{
				PlayerPrefs.SetInt(_curAccount + "_itemSkill" + i, _itemSkill[i]._count);
			}
		}
		for(int i = 0; i < 50; ++i)
		{
			SaveBoolVar(_curAccount + "_mapActive" + i, _mapdata[i]._isActive);
			SaveBoolVar(_curAccount + "_mapDifClear0_" + i, _mapdata[i]._isDiffClear[0]);
			SaveBoolVar(_curAccount + "_mapDifClear1_" + i, _mapdata[i]._isDiffClear[1]);
			SaveBoolVar(_curAccount + "_mapDifClear2_" + i, _mapdata[i]._isDiffClear[2]);
		}

		for(int i = 0; i < 3; ++i)
		{
			PlayerPrefs.SetInt(_curAccount + "_missionMax" + i, _missionMax[i]);
		}

		UpgradeManager.Instance().Save(_curAccount);

		// Repairs a missing or zero max HP to 1000 before writing, so the next Load never reads a
		// zero maximum.
		if(_defenceHPMax <= 0)
		{
			_defenceHP = 1000;
			_defenceHPMax = 1000;
		}

		PlayerPrefs.SetInt(_curAccount + "_defenceHP", _defenceHP);
		PlayerPrefs.SetInt(_curAccount + "_defenceHPMax", _defenceHPMax);

		PlayerPrefs.SetInt(_curAccount + "_adClickCount", _clickCountUnityAds);
		PlayerPrefs.SetInt(_curAccount + "_day", System.DateTime.Today.Day);

		// Flushes all keys set above, including those that UpgradeManager.Save writes.
		PlayerPrefs.Save();
	}


	/// <summary>
	/// Removes the same keys that Save writes, plus the account's upgrades. It does not call
	/// PlayerPrefs.Save itself.
	/// </summary>
	public void Delete(string i_account)
	{
		if(i_account == string.Empty)
			return;

		Debug.Log("Data Delete" + _curAccount);
		PlayerPrefs.DeleteKey(i_account + "_isFirstPlay");
		PlayerPrefs.DeleteKey(i_account + "_isPurchageCrystal");
		PlayerPrefs.DeleteKey(i_account + "_curMission");
		PlayerPrefs.DeleteKey(i_account + "_curMoney");
		PlayerPrefs.DeleteKey(i_account + "_curCrystal");

		for(int i = 0; i < _itemSkill.Length; ++i)
		{
			PlayerPrefs.DeleteKey(i_account + "_itemSkill" + i);
		}
		for(int i = 0; i < 50; ++i)
		{
			PlayerPrefs.DeleteKey(i_account + "_mapActive" + i);
			PlayerPrefs.DeleteKey(i_account + "_mapDifClear0_" + i);
			PlayerPrefs.DeleteKey(i_account + "_mapDifClear1_" + i);
			PlayerPrefs.DeleteKey(i_account + "_mapDifClear2_" + i);
		}

		for(int i = 0; i < 3; ++i)
		{
			PlayerPrefs.DeleteKey(i_account + "_missionMax" + i);
		}
		UpgradeManager.Instance().Delete(i_account);

		PlayerPrefs.DeleteKey(i_account + "_defenceHP");
		PlayerPrefs.DeleteKey(i_account + "_defenceHPMax");

		PlayerPrefs.DeleteKey(i_account + "_adClickCount");
		PlayerPrefs.DeleteKey(i_account + "_day");
	}
}
