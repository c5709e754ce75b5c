/*
 * Moves an object sideways at a fixed per-frame speed while gravity pulls it down to a floor,
 * where it rebounds with half its vertical speed.
 */
using UnityEngine;

public class EffectBounce : MonoBehaviour {

	float 		_floorY;
	Vector3		_vpos;
	Vector2		_vSpeed;

	// Use this for initialization
	void Start () {
	
	}

	public void SetFloorY(float i_y){
		_floorY		= i_y;
		// SetFloorY must run before the first Update, because it copies the starting position into
		// _vpos.
		_vpos		= transform.position;
	}

	public void SetSpeedX(float i_x1 , float i_x2){
		_vSpeed.x	= Random.Range(i_x1 , i_x2)/3000.0f;
		_vSpeed.y	= 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		_vpos.x		+= _vSpeed.x;
		_vpos.y		+= _vSpeed.y;
		_vSpeed.y	-= 0.1f*Time.deltaTime;
		if(_vpos.y <= _floorY)
		{
			_vpos.y		= _floorY;
			_vSpeed.y 	= -0.5f*_vSpeed.y;
		}
		transform.position	= _vpos;
	}
}
