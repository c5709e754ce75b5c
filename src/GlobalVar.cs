/*
 * Lazily created shared holder for a global setting, a corpse's lingering time in seconds.
 */
using UnityEngine;

public class GlobalVar
{
	public float _char_DeadTimeMax = 5; // 캐릭터가 시체로 남아있는 시간.
	public GlobalVar()
	{
	}

	static GlobalVar _instance;
	public static GlobalVar Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GlobalVar();
			}
			return _instance;
		}
	}
}
