/*
 * Keeps the object-info table and a pool of Character objects for the whole game. Awake registers
 * the singleton, keeps it across scene loads and starts Init. Over several frames, Init reads the
 * info table and pre-builds ten inactive characters under the pool parent. Create looks up an info
 * row by id, takes a character through Allocate and places it. The queue holds free characters,
 * and _allocChar holds the ones handed out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class ObjManager : MonoBehaviour {
	private static ObjManager _instance;
	public Object _prefCharacter;
	public GameObject _charpoolParent;
	public Dictionary<int, ObjInfo> _dicInfo = new Dictionary<int, ObjInfo>();
	public List<GameObject> _listCharPool = new List<GameObject>();

	Queue<Character>	_queChar	= new Queue<Character>();

	private List<Character> _allocChar = new List<Character>();
	public List<Character> allocatedCharList { get { return _allocChar; } }

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		yield return new WaitForEndOfFrame();
		LoadObjInfo("TXT/ObjInfo2");
		yield return new WaitForEndOfFrame();
		_prefCharacter = Resources.Load("Prefabs/Character");
		for(int i=0;i<10;i++)
		{
			yield return new WaitForEndOfFrame();
			GameObject obj = (GameObject)Instantiate(_prefCharacter);
			obj.transform.SetParent( _charpoolParent.transform);
			obj.SetActive(false);
			_listCharPool.Add(obj);
			Character ch = obj.GetComponent<Character>();
			_queChar.Enqueue(ch);
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Lazily builds the manager from the DataManager prefab when none has registered yet, and
	/// keeps that object across scene loads.
	/// </summary>
	public static ObjManager Instance()
	{
		if( _instance == null )
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/DataManager"));
			_instance = obj.GetComponent<ObjManager>();
			DontDestroyOnLoad(obj);
		}
		return _instance;
	}

	public bool LoadObjInfo(string i_filename)
	{
		TextAsset txt = (TextAsset)Resources.Load(i_filename);

		if(txt == null)
		{
			Debug.Log("LoadObjInfo Load error : " + i_filename );
			return false;
		}
		
		string[] strList = txt.text.Split('\n');
		// Starts at 1 to skip the header row. Rows that split into one field or fewer, such as a
		// trailing blank line, are skipped, and an id already in the table makes Dictionary.Add
		// throw.
		for(int i=1;i<strList.Length;i++)
		{
			string[] tag = strList[i].Split (',');
			
			if(tag.Length > 1)
			{
				ObjInfo info = new ObjInfo();
				info.Load(tag);
				_dicInfo.Add(info._id, info);
			}
		}
		return true;
	}

	public ObjInfo GetObjInfo(int i_index)
	{
		if( !_dicInfo.ContainsKey(i_index) )
		{
			return null;
		}
		return _dicInfo[i_index];
	}

	public Character Allocate()
	{
		Character newObj = null;
		// Reuses a queued character when there is one; an empty queue leads to instantiating
		// another under the pool parent.
		if(_queChar.Count > 0) newObj = _queChar.Dequeue();
		if( newObj == null)
		{
			GameObject obj = (GameObject)Instantiate(_prefCharacter);
			obj.transform.SetParent(_charpoolParent.transform);
			obj.SetActive(false);
			_listCharPool.Add(obj);
			newObj = obj.GetComponent<Character>();
		}
		newObj.Allocate(this);
		_allocChar.Add(newObj);
		return newObj;
	}
	
	public void DeAllocate(Character i_ch)
	{
		i_ch.gameObject.SetActive(false);
		i_ch.transform.SetParent(_charpoolParent.transform);
		_queChar.Enqueue(i_ch);
		_allocChar.Remove( i_ch );
	}

	public void Clear()
	{
		foreach (Character ch in _allocChar)
		{
			ch.Clear();
			ch.EnableAI(false);
			ch.transform.SetParent(_charpoolParent.transform);
		}
		// Characters are dropped from the in-use list without being enqueued, so Allocate does not
		// hand them out again; DeAllocate is the path that returns one to the queue.
		_allocChar.Clear();
	}

	public Character Create(int i_idxObjInfo)
	{
		try
		{
			ObjInfo info = GetObjInfo(i_idxObjInfo);
			if( info == null ) return null;

			Character ch = Allocate();
			if( ch == null )
			{
				Debug.Log("AllocCharacter fail");
				return null;
			}
			ch._objinfo = info;
			
			// x is scaled down by 100 and shifted by 1, so a start x of 250 gives 3.5. y ignores
			// the table: Random.Range(0,100) yields 0 to 99, so y runs from (0-50)/40-0.8 = -2.05
			// up to (99-50)/40-0.8 = 0.425.
			Vector3 pos = info._startpos;
			pos.x /= 100f;
			pos.x += 1;
			pos.y = (Random.Range(0,100) - 50) / 40f - 0.8f;
			ch.SetPos( pos );
			ch.Initialize();
			
			return ch;
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex);
			return null;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
