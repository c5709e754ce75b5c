using UnityEngine;

/// <summary>
/// Serializable so Unity can store it inside saved or inspector data.
/// </summary>
[System.Serializable]
public class Item{
	public int	_idUpgrade;
	public int	_idSkill;
	public int	_count;
	public Item() {
		_idUpgrade			= 0;
		_idSkill			= 0;
		_count				= 0;
	}
}
