/*
 * Stores per-map clear flags for three difficulties, plus an active flag and a star count.
 */
using UnityEngine;

[System.Serializable]
public class MapData {
	public bool[] 	_isDiffClear	= new bool[3];
	public bool		_isActive;
	public int		_starCount;

	public MapData(){
		_isDiffClear[0]		= false;
		_isDiffClear[1]		= false;
		_isDiffClear[2]		= false;
	}

	public bool IsClear(int i_level){
		// Out-of-range levels are clamped, so -1 reads difficulty 0 and 5 reads difficulty 2.
		if(i_level < 0)	{ i_level = 0;}
		if(i_level >= 3) { i_level = 2;}
		return _isDiffClear[i_level];
	}
}
