using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trailing red bar that eases toward the health slider, accelerating until it catches up.
/// </summary>
public class UIHPRedBar : MonoBehaviour {

	public Slider			_sliderHP;
	public Slider			_sliderRed;

	public float			_speed;
	public float			_value = 1;

	// Use this for initialization
	void Start () {
		_value = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Speed grows by 0.001 per frame up to 0.1 and resets to 0 once within 0.001.
		_value += _speed * (_sliderHP.value - _value);
		if( Mathf.Abs(_sliderHP.value - _value) > 0.001f ){
			if( _speed < 0.1f ){
				_speed += 0.001f;
			}
		}
		else{
			_speed = 0;
		}
		_sliderRed.value = _value;
	}
}
