/*
 * Shows the auto-shoot toggle only once the current level of the current wave's map is cleared. It
 * applies the toggle's state to the player's AI, the saved setting and a spinning effect panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAutoShoot : MonoBehaviour {
	public Text _textAuto;
	public Toggle _toggleAuto;
	public GameObject _panelEffect;
	public float _rotateSpeed = -0.5f;

	void Start () {
		int nCurWave = GameManager.Instance()._curWave;
		MapData mapData = GameData.Instance().GetMapData(nCurWave);

		if(mapData.IsClear((int)GameManager.Instance()._curLevel) == false)
		{
			_toggleAuto.interactable = false;
			_toggleAuto.isOn = false;
			gameObject.SetActive(false);
		}
		else
		{
			_toggleAuto.isOn = (GameData.Instance() != null) ? GameData.Instance()._isAutoShot : false;
		}
		// Also runs in the locked case, so the player's AI is turned off and the saved setting
		// becomes false.
		OnToggleAutoShoot();
			
	}
	
	public void OnToggleAutoShoot() 
	{
		_panelEffect.gameObject.SetActive(_toggleAuto.isOn);

		if(GameManager.Instance() != null && GameManager.Instance()._player != null)
		{
			GameManager.Instance()._player.EnableAI(_toggleAuto.isOn);
		}

		if(GameData.Instance() != null)
		{
			GameData.Instance()._isAutoShot = _toggleAuto.isOn;
		}
	}


	// Update is called once per frame
	void Update () {
		if(_panelEffect.gameObject.activeSelf)
		{
			// Turns by _rotateSpeed degrees each frame, so the spin rate follows the frame rate.
			_panelEffect.transform.Rotate( new Vector3( 0, 0, _rotateSpeed ) );
		}
	}
}
