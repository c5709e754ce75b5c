/*
 * Plays a countdown over three images, one per second. Each step shows the next image, zooms the
 * panel back to 1.4 and plays a click sound. Every frame the scale, the image height and the image
 * alpha ease toward rest. When the third image's second ends, the object deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelStart : MonoBehaviour {

	public GameObject _panel;
	public Image[] _imageNumber;
	private float _time;
	int count;
	float _scale = 1;
	
	// Use this for initialization
	void Start () {
	
		_time = 0;
		for( int i = 0; i < _imageNumber.Length; i++ )
			_imageNumber[i].gameObject.SetActive(false);
		// The array needs at least three images, since count reaches 2 and indexes it.
		_imageNumber[0].gameObject.SetActive(true);
		
		_panel.SetActive(true);
		_scale = 1.4f;
		_panel.transform.localScale = new Vector3(_scale, _scale);
		
		SoundManager.Instance().playSound("Sound/FXSnd_Click02");
	}
	
	
	// Update is called once per frame
	void Update () {
	
		_time += Time.deltaTime;
		if( _time >= 1)
		{
			if( count >= 2 )
			{
				gameObject.SetActive(false);
				return;
			}
			_time = 0;
			for( int i = 0; i < _imageNumber.Length; i++ )
				_imageNumber[i].gameObject.SetActive(false);
			count++;	
			_imageNumber[count].gameObject.SetActive(true);
			
			_scale = 1.4f;
			
			SoundManager.Instance().playSound("Sound/FXSnd_Click02");
		}
		
		// Each frame closes 10% of the gap to scale 1, so 1.4 becomes 1.36, then 1.324, and so on.
		_scale += 0.1f * (1-_scale);
		_panel.transform.localScale = new Vector3(_scale, _scale);
		
		Vector3 pos = _imageNumber[count].transform.localPosition;
		// The image moves 40% of the way toward y 0 each frame. Alpha follows (200 - y) / 200, so
		// y 100 gives 0.5 and y 0 gives 1.
		pos.y += 0.4f * ( -pos.y);
		_imageNumber[count].transform.localPosition = pos;
		
		Color col = _imageNumber[count].color;
		col.a = (200 - pos.y) / 200;
		_imageNumber[count].color = col;
		
	}
}
