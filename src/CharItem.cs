using UnityEngine;

[System.Serializable]
public class CharItem
{
	/// <summary>
	/// This entry pairs a pooled unit with its allocation flag.
	/// </summary>
	public Character		_character;			// 캐릭터
	public bool				_isAllocated;		// 할당 여부
}
