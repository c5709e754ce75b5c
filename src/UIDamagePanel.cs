using UnityEngine;
using UnityEngine.UI;

public class UIDamagePanel : MonoBehaviour {
	public Image _image;
	private float _time;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		float rate = GameManager.Instance()._defence.GetHPRate();
		// Full HP stops the pulse. Half HP advances the phase by 2 radians per second.
		float sign = (1 - rate) * 4;

		_time += sign * Time.deltaTime;
		
		Color color = _image.color;
		// Maps sin from [-1, 1] onto an alpha of [0, 1].
		color.a = (Mathf.Sin(_time) + 1) / 2;
		_image.color = color;
	}
}
