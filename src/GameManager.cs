using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public enum LEVEL
{
	  EASY = 0					// 쉬움
	, NORMAL					// 보통
	, HARD						// 어려움
}

public enum UPGRADETYPE
{
	  ALL_UPPER = 0
	, ATKSPEED
	, MOVESPEED
	, ATKPOWER
	, ATKCRIPROB
	, RESISTANCE
    , RECOVERY
    , RIGHT_HAND
    , LEFT_HAND
	, COUNT
	, WEAPON = 0
	, MERC
	, ABILITY
	, ITEM
	, GOLD
	, CRYSTAL
	, FREECHARGE
	, STATUS
	, NONE
}

public class GameManager : MonoBehaviour
{
	private static GameManager _instance;
	public WaveManager _waveManager;
	public ObjManager _objManager;
	public float _goldRate = 1f;

	public int _curWave;		// 현재 웨이브...
	public LEVEL _curLevel;
	public int _curKillCount;

	public bool _isStartGame;	// 게임 시작 유무
	public bool _isEndGame;		// 게임 종료 유무
	public bool _isWin;			// 승리 유무
	public bool _isInit;		// 게임 초기화 완료 유무.
	public bool _isViewAppLaunch;

	public Transform[] _startPos;	// 시작 좌표
	public Skill[] _skillActive = new Skill[10]; // 액티브 스킬
	public bool _isCheckLimit = true;

	public Character _player;		// 캐릭터.
    public Character _defence;	//방어 타워
    public int _curMonsterCount;	// gameManager:사망시 -1, ObjManager:생성시 +1

    public UIGame2 _uiGame; // 현재 활성화된 화면.

	public Character[] _merc = new Character[5];	// 용병
	public int[] _party = new int[5];
	public bool _isEnableMercAI = true;

	private GameData _gameData;	// 데이터

    public float _playerAIEnableTime;	// 이 값이 0보다 크면 캐릭터의 AI가 작동.
	public int _moneyInGame;		// 인게임 획득 골드
	public float _timeInGame;

	public bool _isFirstClear;	// 첫 클리어 유무
	public bool _isViewPurchageMessage;

	public UPGRADETYPE _typeUpgrade; // 업그레이드 창에서 업그레이드 할때... ㅡ,.ㅡ;;

	private string _strLanguageCode;
	public GameManager()
	{
	}

	void Awake ()
    {
    	_instance = this;
    	DontDestroyOnLoad(gameObject);

        UpgradeManager.Instance();

    	StartCoroutine(Init());
    }

    IEnumerator Init()
    {
    	yield return new WaitForEndOfFrame();
    	_gameData = GameData.Instance();

    	yield return new WaitForEndOfFrame();
    	for(int i = 0; i < _party.Length; ++i)
    	{
    		_party[i] = -1;
    	}
    	_party[2] = 0;

    	yield return new WaitForEndOfFrame();
    	_objManager = ObjManager.Instance();

    	yield return new WaitForEndOfFrame();
    	_waveManager = WaveManager.Instance();

    	yield return new WaitForEndOfFrame();
		_strLanguageCode = SmartLocalization.LanguageManager.Instance.GetSupportedSystemLanguageCode();
		Debug.Log("GetSupprortedSystemLanguageCode : " + _strLanguageCode);

    	yield return new WaitForEndOfFrame();
    	InitGameData();

    	yield return new WaitForEndOfFrame();
    	Screen.sleepTimeout = SleepTimeout.NeverSleep;

        #if UNITY_IPHONE
					string appID = "YOUR_IOS_UNITY_ADS_GAME_ID";
		#else
		        string appID = "YOUR_ANDROID_UNITY_ADS_GAME_ID"; // 상용화 시 사용할 ID
		#endif
		        bool isADTestMode = false; // CURRENT API VERSION : 4.8
				UnityEngine.Advertisements.Advertisement.Initialize(appID, isADTestMode);
				_isInit = true;

		// GameManager 생성이 끝났을때 캔버스에 있는 컴포넌트에게 메시지 보냄
		yield return new WaitForEndOfFrame();
		GameObject objCanvas = GameObject.FindGameObjectWithTag("Canvas");
		if(objCanvas != null)
		{
			objCanvas.SendMessage("GameManagerCreateComplete", SendMessageOptions.DontRequireReceiver);
		}
    }

    public void InitActiveSkill()
    {
    	for(int i = 0; i < _skillActive.Length; ++i)
    	{
    		SkillInfo skillInfo = SkillManager.Instance().Get(_gameData._itemSkill[i]._idSkill);
    		if(skillInfo != null)
    		{
    			_skillActive[i] = new Skill(skillInfo);
    			_skillActive[i]._count = _gameData._itemSkill[i]._count;
    		}
    		else
    		{
    			_skillActive[i] = null;
    		}
    	}
    }

    public void InitGameData()
    {
    	_gameData.InitGameData();
    }

    public static GameManager Instance()
    {
    	if(null == _instance)
    	{
    		GameObject go = GameObject.Instantiate((GameObject)Resources.Load ("Prefabs/GameManager"));
    		DontDestroyOnLoad(go);
    		_instance = go.GetComponent<GameManager>();
    	}
    	return _instance;
    }

    public void SelectDefaultLanguage()
    {
		SmartLocalization.LanguageManager.Instance.ChangeLanguage(_strLanguageCode);
    }

    void Start ()
    {
	}

	public void StartGame()
	{
		if(_isStartGame)
		{
			return;
		}

		GameObject go = GameObject.Find("Canvas");
		if(go != null)
		{
			_uiGame = go.GetComponent<UIGame2>();
		}


		Character ch = null;
		for(int i = 0; i < _party.Length; ++i)
		{
			if(_party[i] >= 0)
			{
				ch = _objManager.Create(_party[i]);
				ch.SetPos(_startPos[i].position);
				ch._faction = FACTION.FRIEND;
				ch.SetDirection(DIR.TORIGHT);
				ch.EnableAI(_isEnableMercAI);
				ch._scaleViewY = 1f;
				if(i == 2)
				{	// 주인공인 조나단은 실행할때마다 AI On/Off가 결정됨.
					ch.EnableAI(GameData.Instance()._isAutoShot);
					_player = ch;
				}
				_merc[i] = ch;
			}
			else
			{
				_merc[i] = null;
			}
		}

		// 캐릭터 스킬 추가
		{
			int idSkill = 0;
			SkillInfo skillInfo = null 	;
			List<int> list = _gameData.GetSkillList(_curLevel);
			if(list != null)
			{
				for(int i = 0; i < list.Count; ++i)
				{
					idSkill = list[i];
					skillInfo = SkillManager.Instance().Get(idSkill);
					if(skillInfo != null)
					{
						_player.AddSkill(skillInfo._slot, idSkill);
					}
				}
			}

			// Initialize defence/towerData
			ch = _objManager.Create(50);
			ch.SetPos(_startPos[5].position);
			ch._faction = FACTION.FRIEND;
			ch.SetDirection(DIR.TORIGHT);
			ch.EnableAI(false);
			ch._scaleViewY = 1f;
			_defence = ch;
		}

		// 게임데이터에서 읽어서 적용

		// 아이템 슬롯 적용
		for(int i = 0; i < _skillActive.Length; ++i)
		{
			if(_skillActive[i] != null)
			{
				_skillActive[i]._count = _gameData._itemSkill[i]._count;
			}
		}

		// 업그레이드 프로퍼티 적용
		UpgradeManager.Instance().UpgradeAll();

		// 방어 타워 적용
		_defence._hpMax = _gameData._defenceHPMax;
		_defence._hpRegenRate = _gameData._defenceHPRegen;
		if(_gameData._defenceHP < 0)
		{
			_gameData._defenceHP = _defence._hp;
		}
		else
		{
			_defence._hp = _gameData._defenceHP;

		}

		// 스킬 버튼 할당
		for(int i = 0; i < _skillActive.Length; ++i)
		{
			if(_skillActive[i] != null)
			{
				_skillActive[i].Init();
			}
		}

		_waveManager.StartWave(_curWave);
		_waveManager._defence = _defence;
        _curKillCount = 0;
        _curMonsterCount = 0;
        _isStartGame = true;
        _isEndGame = false;
        _moneyInGame = 0;
        _timeInGame = Time.time;
	}

	public Character GetMerc(int i_idMerc)
	{
		for(int i = 0; i < _merc.Length; ++i)
		{
			if(_merc[i] && _merc[i]._objinfo._id == i_idMerc)
			{
				return _merc[i];
			}
		}
		return null;
	}
    
    public void SelectMap(int i_index)
    {
    	_curWave = i_index;
    }

	// 캐릭터가 죽을때 호출함
	public void CheckDead(Character i_ch)
	{
		if(i_ch._faction == FACTION.ENEMY)
		{
			_curKillCount++;
			_curMonsterCount--;
			if(_curMonsterCount < 0)
				_curMonsterCount = 0;

			_moneyInGame += (int)(_goldRate * i_ch._objinfo._money);
		}
	}

	public void Shoot()
	{
		Vector3 pos;
		pos.x = Input.mousePosition.x / Screen.width;
		pos.y = Input.mousePosition.y / Screen.height;
		pos.z = 0;

		_player.Attack(pos);

		_playerAIEnableTime = 0;
	}

	public void ShootActiveSkill(int i_idxSkill)
	{
		if(_gameData._itemSkill[i_idxSkill]._count <= 0)
			return;
	}

	public WaveInfo GetCurWave()
	{
		return _waveManager.Get(_curWave);
	}

	private void EndGame(bool i_isWin)
	{
		_isWin = i_isWin;
		_isEndGame = true;
		_isStartGame = false;
		_isFirstClear = false;
		_timeInGame = Time.time - _timeInGame;

		_waveManager.StopWave();

		_gameData._defenceHP = i_isWin ? _defence._hp : _defence._hpMax;
		_gameData.EndGame(_isWin, _curLevel);

		// AI제거
		for(int i = 0; i < _merc.Length; ++i)
		{
			if(_merc[i] != null)
			{
				_merc[i].EnableAI(false);
			}
		}

		_uiGame.EndGame(i_isWin);
	}

	public void ClearGame()
	{
		if(!_isEndGame)
		{
			_gameData._defenceHP = _defence._hp;

		}
		_isEndGame = true;
        _isStartGame = false;

        _waveManager.StopWave();

       	_objManager.Clear();
       	GameData.Instance().Save();

       	Resources.UnloadUnusedAssets();	// 프리팹을 많이 사용하므로 사용하지 않는 리소스를 해제.
    }

	public string GetRandomTip()
	{
		int tipMaxNum = 5;
		int tipRandomNum = UnityEngine.Random.Range(1, tipMaxNum);
		string key = "TIP_" + tipRandomNum.ToString("D2");
		string value = SmartLocalization.LanguageManager.Instance.GetTextValue(key);
		return value;
	}

    void OnApplicationQuit ()
    {
    }

    void Update()
    {
    	if(!_isStartGame)
			return;
		if(_isEndGame)
			return;

		// 방어 타워가 파괴 되었을 때
		WaveInfo waveInfo = _waveManager.Get(_curWave);
		if(_defence != null && _defence._hp <= 0)
		{
			EndGame(false);
			return;
		}
		// 게임 종료!
		else if(_curKillCount >= waveInfo._count)
		{
			EndGame(true);
			return;
		}

		if(Input.GetKeyDown(KeyCode.L))
		{
			_player.Attack(Vector3.one);	
		}

		// 스킬 쿨타임 증가
		for(int i = 0; i < _skillActive.Length; ++i)
		{
			if(_skillActive[i] != null)
			{
				_skillActive[i].Update();
			}
		}
    }
}
