/*
 * Keeps an HP bar over one character on a UI canvas. It fades out after the hp stops changing and
 * returns itself to UIHPBarManager once the character is dead or gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHPBar : MonoBehaviour {
	
	public Character			_ch;
	public Slider				_slider;
	public Canvas				_canvas;
	public Vector2				_pos;

	public Image				_imageBack;
	public Image				_imageFill;

	public float				_activeTime = 0;
	private bool				_isDead;

	private int					_hp;


	// Use this for initialization
	void Start () {
	
	}

	public void SetCharacter( Character i_ch, Canvas i_canvas  )
	{
		_ch = i_ch;
		_canvas = i_canvas;
		_isDead = false;
		// Keeps the hp so changes can be detected. The fill is switched back on because a reused
		// bar may have hidden it at zero HP.
		_hp = _ch._hp;
		_imageFill.gameObject.SetActive ( true );
	}

	void CharacterPosToCanvasPos()
	{
		RectTransform ArrowTransform = GetComponent<RectTransform>(); 
		RectTransform CanvasRect=_canvas.GetComponent<RectTransform>();
		Vector2 ViewportPosition = Camera.main.WorldToViewportPoint(_pos);
		// Maps viewport 0..1 to canvas units around the centre, e.g. x 0.75 on an 800-wide canvas
		// gives 600 - 400 = 200.
		Vector2 WorldObject_ScreenPosition=new Vector2(
			((ViewportPosition.x*CanvasRect.sizeDelta.x)-(CanvasRect.sizeDelta.x*0.5f)),
			((ViewportPosition.y*CanvasRect.sizeDelta.y)-(CanvasRect.sizeDelta.y*0.5f)));
		ArrowTransform.anchoredPosition=WorldObject_ScreenPosition;
	}

	// Update is called once per frame
	void Update () {
		_activeTime -= Time.deltaTime;
		if( _isDead ){
			if( _activeTime <= 0 ){
				UIHPBarManager.Instance().Delete( this.gameObject );
			}
		}
		else{
			if( _ch == null || _ch._isDead ){
				// Gives one second of fade before the bar goes back to the pool.
				_activeTime = 1;
				_isDead = true;
			}
			if( !_isDead && _hp != _ch._hp ){
				// Any hp change shows the bar fully for four seconds, then it fades over the last
				// second.
				_activeTime = 5;
				_hp = _ch._hp;
			}
		}

		if( _activeTime <= 1 ){
			Color alpha = Color.white;
			// Alpha equals the time left, so at zero or below the bar is invisible.
			alpha.a = _activeTime;
			_imageBack.color = alpha;
			_imageFill.color = alpha;
		}
		else{
			_imageBack.color = Color.white;
			_imageFill.color = Color.white;
		}

		if( _ch == null ){
			return;
		}

		_pos = _ch.transform.position;
		_pos.y += 1.5f;
		CharacterPosToCanvasPos();

		// For example, 30 hp of 120 health gives 0.25. Zero health gives 0 instead of a division.
		_slider.value = _ch._objinfo._health > 0 ? (float)_ch._hp / _ch._objinfo._health : 0;
		if (_slider.value <= 0) {
			_imageFill.gameObject.SetActive ( false );
		}
	}
}
