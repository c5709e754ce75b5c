/*
 * Zoomable city map: on start it grows from _cityScale to its scene scale, then every frame eases
 * scale and position toward goals that OnClickArea and OnClickBack set.
 */
using UnityEngine;

public class UICityMap : MonoBehaviour {

	public GameObject _cityMapObj;
	public GameObject[] _areaObj;
	public Vector3[] _areaStartPos;

	private Vector3 _startPos;
	private Vector3 _goalPos;

	public float _cityScale = 0.1f;

	private bool _isInit;

	public float _goalScale = 1;
	public float _startScale = 1;


	void Awake() {
	}

	// Use this for initialization
	void Start () {

		_goalScale = _cityMapObj.transform.localScale.x;
		_startScale = _goalScale;

		_cityMapObj.transform.localScale = new Vector3(_cityScale, _cityScale);

		_startPos = transform.position;
		_goalPos = transform.position;
	}

	public void OnClickArea(int i_index) {

		// Moves the map opposite the area's offset: start (0,0) and area at (1,0) give goal
		// (-2.4,0).
		_goalPos = _startPos + 2.4f*(_startPos-_areaStartPos[i_index]);
		_goalScale = 2;

	}

	public void OnClickBack() {

		_goalScale = _startScale;
		_goalPos = _startPos;

	}

	// Update is called once per frame
	void Update () {
	
		if(Mathf.Abs(_cityScale-_goalScale)>0.01f) 
		{
			// Closes 8% of the remaining gap per frame, so 0.1 heading to 1 becomes 0.172.
			_cityScale += 0.08f*(_goalScale-_cityScale);
			_cityMapObj.transform.localScale = new Vector3(_cityScale, _cityScale);
		}
		else {
			// Area positions are recorded, and each area sent Init, only once the first zoom has
			// settled.
			if(!_isInit) {
				for(int i=0; i<_areaStartPos.Length; i++) 
				{
					_areaStartPos[i] = _areaObj[i].transform.position;
					_areaObj[i].SendMessage("Init", SendMessageOptions.RequireReceiver);
				}
				_isInit = true;
			}
		}
		Vector3 dir = _goalPos - transform.position;
		if(dir.magnitude>0)  {
			transform.position += 0.1f*dir;
		}
	}
}
