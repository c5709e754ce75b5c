using UnityEngine;
using UnityEngine.UI;

public class UIDifficultButton : MonoBehaviour {

	public Toggle _toggle;
	public GameObject _imageDisable;

	public Text _textDiff;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// This is polled every frame, so the look follows interactable whatever changes it.
		_imageDisable.SetActive(!_toggle.interactable);
		_textDiff.color = _toggle.interactable?Color.white:Color.gray;
	}
}
