/*
 * Lays out an area's map buttons in two rows numbered from the area's first map, and marks the
 * selected map with a larger scale, the cursor and difficulty toggles unlocked by clear flags.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIMapList : MonoBehaviour {

	public GameObject[] _mapObj;
	public GameObject[] _startObj;
	public GameObject[] _levelObj;

	public int _selected;

	public GameObject _panelCursor;

	public float _buttonSpace = 150;
	public float _buttonStartSpace = 250;


	// Use this for initialization
	void Start () {
	
		_selected = 0;

		GameManager.Instance();

		OnClickMap(0);
	}

	public void OnClickArea(int i_index) {
		// Inspector spacings assume a 1920-pixel-wide screen; at 960 pixels 150 becomes 75.
		float buttonSpace = Screen.width / 1920.0f * _buttonSpace;
		float buttonStartSpace = Screen.width / 1920.0f * _buttonStartSpace;

		Vector3 pos0 = _startObj[0].transform.position;
		Vector3 pos1 = _startObj[1].transform.position;

		pos0.x += buttonStartSpace;
		pos1.x += buttonStartSpace;

		// graphic update
		int startNum = i_index*10;

		// Button i goes in the top row and i+5 in the bottom, which pairs up when _mapObj holds
		// ten buttons; each snaps to its row start, then glides to its slot.
		for(int i=0; i<_mapObj.Length/2; i++) {
			_mapObj[i].transform.position = _startObj[0].transform.position;
			_mapObj[i+5].transform.position = _startObj[1].transform.position;

			_mapObj[i].SendMessage("SetTargetPos", pos0, SendMessageOptions.RequireReceiver);
			_mapObj[i+5].SendMessage("SetTargetPos", pos1, SendMessageOptions.RequireReceiver);

			// For area 2 the rows get indexes 20–24 and 25–29, shown as 21–30.
			_mapObj[i].SendMessage("SetMapNumber", startNum+i, SendMessageOptions.RequireReceiver);
			_mapObj[i+5].SendMessage("SetMapNumber", startNum+i+5, SendMessageOptions.RequireReceiver);

			pos0.x += buttonSpace;
			pos1.x += buttonSpace;

		}


	}

	public void OnClickMap(int i_index) {

		_selected = i_index;

		for(int i=0; i<_mapObj.Length; i++) {
			_mapObj[i].transform.localScale = Vector3.one;
		}
		float selectButtonScale = 1.2f;
		_mapObj[i_index].transform.localScale = new Vector3(selectButtonScale,selectButtonScale,selectButtonScale);

		for(int i=0; i<3; i++) {
			Toggle toggle = _levelObj[i].GetComponent<Toggle>();

				if(i==0) {
					toggle.interactable = true;
				}
				else {
					// Difficulty i opens only if difficulty i-1 is cleared; the first is always
					// open, and every open toggle is switched on.
					toggle.interactable = GameData.Instance()._isClear[i-1];
				}
				toggle.isOn = toggle.interactable?true:false;

		}
		
		_panelCursor.transform.SetParent(_mapObj[i_index].transform);

		_panelCursor.transform.localPosition = new Vector3(-6, 6);
		_panelCursor.transform.localScale = Vector3.one;
		// Being first among the button's children draws the cursor behind them.
		_panelCursor.transform.SetAsFirstSibling();

	}

	public void SelectArea(int i_index) {

		int startNum = i_index*10;
		
		for(int i=0; i<_mapObj.Length; i++) {
			_mapObj[i].SendMessage("SetMapNumber", startNum+i, SendMessageOptions.RequireReceiver);
		}

	}
	
	// Update is called once per frame
	void Update () {

	}
}
