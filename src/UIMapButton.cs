/*
 * One map-select button: SetMapNumber reads that map's save data to set lock state, sprite and
 * stars, and Update glides the button toward the position given by SetTargetPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapButton : MonoBehaviour {

	public Vector3 _targetPos;
	public Vector3 _tpos;
	public Text _textNumber;
	public int _mapNumber;

	public Sprite _sprEnable;
	public Sprite _sprDisable;

	public GameObject[] _starObj;
	public GameObject _lockObj;

	public MapData _mapData;

	// Use this for initialization
	void Start () {
	
	}

	public void SetTargetPos(Vector3 i_targetPos)
	{
		_targetPos = i_targetPos;
	}

	public void SetMapNumber(int i_num) {

		_mapNumber = i_num+1;
		_textNumber.text = _mapNumber.ToString();

		_mapData = GameData.Instance()._mapdata[i_num];

		// With no data for this map, the label still updates but lock, sprite and stars keep their
		// previous state.
		if(_mapData==null) {
			return;
		}

		Button button = GetComponent<Button>();

		button.interactable = _mapData._isActive;

		_lockObj.SetActive(!button.interactable);
		_textNumber.color = button.interactable?Color.white:Color.gray;

		Image image = GetComponent<Image>();
		image.sprite = _mapData._isActive?_sprEnable:_sprDisable;


		int i=0;
		// Capped at three stars: a count of 5 lights all three, zero or below lights none.
		int starCount = Mathf.Min(_mapData._starCount, 3);
		for(i=0; i<starCount; i++) {
			_starObj[i].SetActive(true);
		}

		for(; i<3; i++) {
			_starObj[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		_tpos = Screen.width / 1920.0f * _targetPos;

		RectTransform rt = GetComponent<RectTransform>();

		rt.position += 0.1f*(_targetPos-rt.position);
	}
}
