using UnityEngine;
using System;
using System.Collections.Generic;

public class Account
{
	public string _account;		// 계정
	public string _access_key;	// 억셋 키

	public Account()
	{
	}
}


/// <summary>
/// 모든 계정이 공통으로 사용할 데이터.
/// 디바이스 ID, 보유 크리스탈, 계정 리스트
/// </summary>
[System.Serializable]
public class GlobalData
{
	private static GlobalData _instance;

	public int _curMoney;			// 보유 머니 (계정)
	public int _curCoin;			// 보유 코인 (디바이스)
	public bool _isFirstPlay = true;		// 첫 플레이 여부
	public List<Account> _listAccount = new List<Account>();

	public GlobalData()
	{
		// Each new GlobalData replaces the shared instance.
		_instance = this;
		Load();
	}

	/// <summary>
	/// Returns null until a GlobalData has been constructed. It never creates one.
	/// </summary>
	public static GlobalData Instance()
	{
		return _instance;
	}

	public void EndGame(bool i_isWin, LEVEL i_curDifficulty)
	{
		Save();
	}

	public void Load()
	{

	}

	public void Save()
	{

	}
}
