/*
 * Reads wave definitions from a comma-separated text resource into WaveInfo rows, then spawns
 * enemy characters over time for whichever wave StartWave selects. Awake starts LoadWaveInfo as a
 * coroutine that yields every frame, so Get and StartWave find no waves until loading has
 * progressed. StartWave copies the wave's per-type counts into the manager's own _spawn array.
 * Update decrements that array as GetSpawnID picks monster types by weighted chance. Update also
 * raises an on-field cap over time, scales stats by game level and passes each new character to
 * the HP panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class WaveInfo
{
	public int _index;
	public int _count;
	public int _limit;
	public int _map;
	public int[] _hpbonus = new int[5];
	public int[] _atkbonus = new int[5];
	public int[] _goldFirst = new int[5];
	public int[] _gold = new int[5];
	public int[] _spawn = new int[50];

	public  WaveInfo() {
	}

    /// <summary>
    /// Fields are read in a fixed order: index, count and limit, then five values each for hp
    /// bonus, atk bonus, first gold and gold, then map, then 50 spawn counts. A row therefore needs
    /// at least 3+20+1+50 = 74 columns, or the indexing throws.
    /// </summary>
    public bool Load(string[] tag)
    {
        int ia = 0;
        int ib = 0;

        _index = int.Parse(tag[ia++]);
        _count= int.Parse(tag[ia++]);
        _limit= int.Parse(tag[ia++]);
        for (ib = 0; ib < 5; ib++) _hpbonus[ib] = int.Parse(tag[ia++]);
        for (ib = 0; ib < 5; ib++) _atkbonus[ib] = int.Parse(tag[ia++]);
        for (ib = 0; ib < 5; ib++) _goldFirst[ib] = int.Parse(tag[ia++]);
        for (ib = 0; ib < 5; ib++) _gold[ib] = int.Parse(tag[ia++]);

        _map = int.Parse(tag[ia++]);

        for (ib = 0; ib < 50; ib++) _spawn[ib] = int.Parse(tag[ia++]);

        return true;
    }
}
public class WaveManager : MonoBehaviour
{
    static WaveManager _instance;

    public List<WaveInfo> _listInfo = new List<WaveInfo>();

    public float _time = 0.0f;
    float _timeMax = 1.0f;
    public bool _isStart = false;
    public int _curWave = 0;

    public int _spawnCount = 0;
    public int _spawnMax = 0;

    public GameObject _uiHPPanel;

    int _wavelimit = 0;
    int _curlimit = 0;
    float _limitAddTime = 0;
    float _spawnDeltaTime = 1.0f;

	public int[] _spawn;
    public ObjManager _objManager;
	public Character _defence;

    void Awake()
    {
        _instance = this;
        StartCoroutine(LoadWaveInfo("TXT/WaveInfo_campaign"));
    }
    void Start()
    {
    }
    public static WaveManager Instance()
    {
        return _instance;
    }
    public IEnumerator LoadWaveInfo(string i_filename)
    {
        yield return new WaitForEndOfFrame();

		// StartWave copies wave counts into this array, so it must exist before any wave starts.
		_spawn = new int[50];

        yield return new WaitForEndOfFrame();

        TextAsset txtasset  = (TextAsset)Resources.Load(i_filename);
        if (txtasset != null)
        {
            string[] strLine = (txtasset.text).Split('\n');
            // Starting at 2 skips the first two lines of the file. Lines without a comma, such as
            // a trailing blank line, are skipped by the length check.
            int ii = 2;
            while (ii < strLine.Length)
            {
                yield return new WaitForEndOfFrame();

                string[] tag = strLine[ii].Split(',');
                if (tag.Length > 1)
                {
                    WaveInfo sInfo = new WaveInfo();

                    _listInfo.Add(sInfo);
                    sInfo.Load(tag);
                }
                ii++;
            }
        }
        else
        {
            Debug.Log("LoadWaveInfo Load error : " + i_filename);
        }
    }

    public WaveInfo Get(int i_index)
    {
        // The index is the row's position in the list, not its _index field.
        if (i_index < 0 || i_index >= _listInfo.Count) return null;
        return _listInfo[i_index];
    }
    public bool IsStartWave()
    {
        return _isStart;
    }
    public void StartWave(int i_wave)
    {
        Debug.Log("StartWave : " + i_wave);


        WaveInfo sInfo = Get(i_wave);
        if (sInfo == null) return;

        sInfo._spawn.CopyTo(_spawn, 0);

        _curlimit = 0;
        _wavelimit = sInfo._limit;
        _isStart = true;
        _curWave = i_wave;
        _time = 0.0f;
        _spawnCount = 0;
        _limitAddTime = 0.0f;

        _spawnMax = 0;
        // _spawnMax is the wave's total monster count. For example, counts 3 and 2 give 5, so the
        // spawn interval is 1.0 / 5 = 0.2 seconds.
        for (int ii = 0; ii < _spawn.Length; ii++) _spawnMax += _spawn[ii];

        // A wave with no monsters falls back to _timeMax instead of dividing by zero.
        _spawnDeltaTime = _spawnMax > 0 ? _timeMax / _spawnMax : _timeMax;         

        _uiHPPanel = GameObject.Find("HPBarPanel");
    }
    public void StopWave()
    {
        _isStart = false;       
    }
    int GetSpawnID()
    {
        int randomDice = -1;
        // This equals the sum of _spawn, because Update decrements one slot each time it
        // increments _spawnCount.
        int numMonRemainToSpawn = _spawnMax - _spawnCount;

        //남은 몬스터가 없으면 중지!!!
        if (numMonRemainToSpawn <= 0) return -1;

        // Each slot is tried with a chance equal to its share of the remaining monsters, making at
        // most 10 passes. With 5 left, a slot holding 3 wins 60% of the time; a slot holding 0
        // never wins.
        for (int jj = 0; randomDice < 0 && jj < 10; jj++)
        {
            for (int ii = 0; ii < _spawn.Length; ii++)
            {
                //웨이브에 스폰해야 할 몬스터 숫자와 전체 스폰되지 않은 몬스터들의 비율로 
                //몬스터를 선택되게 구현..

                float fRate = 100.0f * _spawn[ii] / numMonRemainToSpawn;
                int dice = UnityEngine.Random.Range(0, 100);
                if (dice < fRate)
                {
                    return ii;
                }
            }
        }


        return -1;
    }

    public void AllocHPPanel(Character i_ch)
    {
        _uiHPPanel.SendMessage("Spawn", i_ch, SendMessageOptions.DontRequireReceiver);
    }

	void Update()
	{
        if (!_isStart) return;

        // Time accumulates until one interval has passed. A spawn then subtracts one interval,
        // keeping any remainder.
        if (_time < _spawnDeltaTime) { _time += Time.deltaTime; return; }

        if (_spawnMax <= _spawnCount) return;
        // The cap starts at 0 and rises by one every 5 seconds, up to the wave's limit. Because of
        // this, nothing spawns during the first 5 seconds.
        if (_curlimit < _wavelimit)
        {
            _limitAddTime += Time.deltaTime;
            if (_limitAddTime > 5.0f)
            {
                _limitAddTime = 0;
                _curlimit++;
                if (_curlimit > _wavelimit) _curlimit = _wavelimit;
            }
        }

        int allCount = GameManager.Instance()._curMonsterCount;

        //맵에 필드 몬스터가 적게 있을 수록 스폰 확률을 높게 해준다!
        int mapNum = 10 * allCount + 30;
        if (mapNum > 100) mapNum = 100;

        // Spawning happens only when rand is 0. With 2 monsters on the field mapNum is 50, giving
        // a 1 in 50 chance per frame; 7 or more hits the cap of 1 in 100.
        int rand = UnityEngine.Random.Range(0, mapNum);
        if (rand != 0) return;

        if(allCount >= _curlimit) return;

        int spawnID = GetSpawnID();
        if (spawnID < 0)
        {
            Debug.Log("SpawnID : " + spawnID);
            return;
        }

		_spawn[spawnID] -= 1;
        _spawnCount++;
        _time -= _spawnDeltaTime;

        // Object ids are the slot index plus 101, so slot 0 creates id 101.
        Character ch = _objManager.Create(spawnID + 101);
        if (ch != null)
        {
            ch._faction = FACTION.ENEMY;
            ch.SetDirection(DIR.TOLEFT);

            ch.EnableAI(true);
            ch._scaleViewY = 0;

            // NORMAL doubles max HP and HARD quadruples it, both refilling current HP. Any other
            // level keeps the base stats.
            switch (GameManager.Instance()._curLevel)
            {
                case LEVEL.NORMAL:
                    ch._hpMax *= 2;
                    ch._hp = ch._hpMax;
                    ch._attackRate = 1.1f;
                    break;
                case LEVEL.HARD:
                    ch._hpMax *= 4;
                    ch._hp = ch._hpMax;
                    ch._attackRate = 1.25f;
                    break;
            }

            GameManager.Instance()._curMonsterCount++;
            _uiHPPanel.SendMessage("Spawn", ch, SendMessageOptions.DontRequireReceiver);
        }
        else Debug.Log("Spawn Character is null");
	}
}
