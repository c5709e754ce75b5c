/*
 * Drives the first loading screen. Each frame it fades in an image and fills a progress slider.
 * After a delay it touches GameManager, and it loads Main2 once both completion handlers have run,
 * in either order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class UIMainLoading : MonoBehaviour {

	private float _time;
	private float _timeLoading;
	public Image _imageLoading;
	public Image _imageLight;
	public float _indicatorSpeed;
	public Slider _indicatorSlider;
	
	public bool _isGameManagerComplete;
	public bool _isUpgradeManagerComplete;
	
	void Start () {
	
		StartCoroutine(LoadingStart());
	}
	
	
	IEnumerator LoadingStart()
	{
		// The one-second waits space out creating GameManager and selecting the language.
		// Instance() is called here only for its side effect.
		yield return new WaitForSeconds(1f);
		GameManager.Instance();
		
		yield return new WaitForSeconds(1f);
		GameManager.Instance().SelectDefaultLanguage();
	}
	
	/// <summary>
	/// These handlers are private and are reached by name. UpgradeManager sends
	/// UpgradeManagerCreateComplete to the object tagged Canvas. Whichever handler runs second
	/// loads Main2.
	/// </summary>
	private void GameManagerCreateComplete()
	{
		_isGameManagerComplete = true;
		
		if( _isUpgradeManagerComplete )
		{
			Application.LoadLevel("Main2");
		}
	}
	
	private void UpgradeManagerCreateComplete()
	{
		_isUpgradeManagerComplete = true;
		
		if( _isGameManagerComplete )
		{
			Application.LoadLevel("Main2");
		}
	}
	
	private Color SetColorAlpha(Color i_color, float i_alpha)
	{
		i_color.a = i_alpha;
		return i_color;
	}
	
	// Update is called once per frame
	void Update () {

		_time += Time.deltaTime;
		// The clamp stops the loading image's alpha at fully opaque.
		if( _time > 1.0f )
			_time = 1.0f;
		
		_imageLoading.color = SetColorAlpha(_imageLoading.color, _time);
		
		// The slider fills on a timer, not with real progress. For example, with _indicatorSpeed
		// 0.5 it is full after two seconds.
		_timeLoading += _indicatorSpeed * Time.deltaTime;
		if( _timeLoading >= 1)
			_timeLoading = 1;
		_indicatorSlider.value = _timeLoading;
		
	}
}
