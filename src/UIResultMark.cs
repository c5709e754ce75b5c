/*
 * Pops the result mark in from zero scale. On a loss it swaps in the lose title sprite and hides
 * the effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResultMark : MonoBehaviour {
	public GameObject		_effect;
	public Image			_imageTitle;
	public Sprite			_spriteTitleLose;

	private float			_scaleX = 0;
	private float			_scaleY = 0;

	// Use this for initialization
	void Start () {
		this.transform.localScale = Vector3.zero;
		if( !GameManager.Instance()._isWin ){
			if( _imageTitle != null ){
				_imageTitle.sprite = _spriteTitleLose;
			}
			if( _effect != null ){
				_effect.SetActive( false );
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Eases each axis toward 1, with Y twice as fast: after one frame the scale is 0.2 by 0.4,
		// and after two it is 0.36 by 0.64.
		_scaleX += 0.2f * (1 - _scaleX);
		_scaleY += 0.4f * (1 - _scaleY);
		this.transform.localScale = new Vector3( _scaleX, _scaleY );

		if( _effect != null ){
			_effect.transform.Rotate( new Vector3( 0, 0, -0.05f ) );
		}
	}
}
