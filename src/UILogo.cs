/*
 * Plays a splash sequence paced by a one-second timer. Mode 0 fades the logo and warning text in,
 * modes 1 and 2 hold them, and mode 3 fades them out and then loads the Loading scene. Modes 5 to
 * 8 fade the warning image in, hold it and fade it out, with mode 8 also loading Loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILogo : MonoBehaviour {

	public Image _imageLogo;
	public Image _imageWarning;
	public Text _textWarning;
	
	public float _time;
	/// <summary>
	/// _mode advances by one each time _time completes a second. Modes with no case simply keep
	/// their current alphas.
	/// </summary>
	private int _mode; 
	
	void Start () {
		
	}
	
	Color SetColorAlpha(Color i_color, float i_alpha)
	{
		i_color.a = i_alpha;
		return i_color;
	}
	
	void Update () { 
	
		_time += Time.deltaTime;
		switch(_mode)
		{
		case 0:
			// _time climbs from 0 to 1 over the second, so it doubles as the alpha value.
			_imageLogo.color = SetColorAlpha(_imageLogo.color, _time);
			_textWarning.color = SetColorAlpha(_textWarning.color, _time);
		break;
		case 3:
			_imageLogo.color = SetColorAlpha(_imageLogo.color, 1.0f - _time);
			_textWarning.color = SetColorAlpha(_textWarning.color, 1.0f - _time);
		break;
		case 5:
			_imageWarning.color = SetColorAlpha(_imageWarning.color, _time);
		break;
		case 8:
			_imageWarning.color = SetColorAlpha(_imageWarning.color, 1.0f - _time);
		break;
		}
		
		// _time can overshoot 1 by one frame's delta, so at the end of a second the alpha is
		// snapped to its exact end value before the timer resets.
		if( _time >= 1 )
		{
			_time = 0;
			switch(_mode)
			{
			case 0:
				_imageLogo.color = SetColorAlpha(_imageLogo.color, 1.0f);
			break;
			case 3:
				_imageLogo.color = SetColorAlpha(_imageLogo.color, 0.0f);
				Application.LoadLevel("Loading");
			break;
			case 5:
				_imageWarning.color = SetColorAlpha(_imageWarning.color, 1.0f);
			break;
			case 8:
				Application.LoadLevel("Loading");
			break;
			}
			_mode++;
		}
	}
}
