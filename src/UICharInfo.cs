/*
 * Handles a back button by asking SceneManager to switch to the mission scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharInfo : MonoBehaviour {

	void Start () {
	
	}
	
	public void OnClickBack()
	{
		SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
	}
	
	void Update () {
	
	}
}
