/*
 * Once one second has passed, asks SceneManager every frame to change to the main scene.
 */
using UnityEngine;

public class UIWarning : MonoBehaviour {

	public float _time;
	
	void Start () {
	
	}
	
	void Update () {
		
		_time += Time.deltaTime;
		if( _time > 1 )
		{
			SceneManager.Instance().ChangeNextScene(SCENETYPE.MAIN);
		}
	}
}
