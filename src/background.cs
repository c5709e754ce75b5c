/*
 * Chooses the background sprite once in Start: the set comes from _curBackground, and the image
 * comes from the current wave.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundInfo {
	public Sprite[] 	_sprites;
}

public class Background : MonoBehaviour {

	public BackgroundInfo[] _backgrounds;
	public SpriteRenderer[]	_sprBack;
	public int				_curBackground;

	// Use this for initialization
	void Start () {
		BackgroundInfo info = _backgrounds[_curBackground];

		// Each block of ten waves uses the next sprite, capped at five. Wave 23 gives 2, and wave
		// 57 gives 4, so each set needs five sprites.
		int index = GameManager.Instance()._curWave/10;
			if(index < 0) index = 0;
			if(index > 4) index = 4;

		_sprBack[0].sprite	= info._sprites[index];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
