/*
 * Loads the skill table into _dicInfo by id, one row per frame, and calls
 * GameManager.InitActiveSkill once every row has been read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class SkillManager : MonoBehaviour {
	private static SkillManager _instance;
	public Dictionary<int, SkillInfo>	_dicInfo = new Dictionary<int, SkillInfo>();
	
	void Awake()
	{
		_instance = this;
		StartCoroutine( LoadSkillInfo("TXT/SkillInfo") );
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public static SkillManager Instance()
	{
		if( _instance == null )
		{
			return null;
		}
		return _instance;
	}


	public IEnumerator LoadSkillInfo(string i_filename)
	{
		yield return new WaitForEndOfFrame();
		TextAsset txt = (TextAsset)Resources.Load(i_filename);
		if(txt != null)
		{
			int i = 0;
			
			string[] strList = txt.text.Split('\n');
			// Row 0 is the header, and rows with one field or fewer are skipped. A duplicate id
			// makes Add throw, and any exception ends the coroutine before InitActiveSkill runs.
			for(i=1;i<strList.Length;i++)
			{
				yield return new WaitForEndOfFrame();

				string[] tag = strList[i].Split (',');
				
				if(tag.Length > 1)
				{
					SkillInfo info = new SkillInfo();
					info.Load(tag);
					_dicInfo.Add(info._id, info);
				}
			}
			
			GameManager.Instance().InitActiveSkill();

		}
		else
		{
			Debug.Log("Load SkillInfo Load error : " + i_filename );
		}
	}
	
	/// <summary>
	/// A missing id is logged and yields null, as does any lookup made before its row has been
	/// read.
	/// </summary>
	public SkillInfo Get(int i_index)
	{
		try
		{
			return _dicInfo[i_index];
		}
		catch(System.Exception ex)
		{
			Debug.Log(ex);
			return null;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
