/*
 * Tracks the current and previous scene as SCENETYPE values and loads the Unity scene named for
 * each. _instance is set in Start, so Instance() returns null until then.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	private static SceneManager _instance;
	public SCENETYPE _curScene = SCENETYPE.NONE;
	public SCENETYPE _prevScene = SCENETYPE.NONE;

	public AndroidBridgeLogin _android = null;

	void Start() {
		_instance = this;
	}

	public static SceneManager Instance()
	{
		return _instance;
	}

	public SCENETYPE GetCurrentScene()
	{
		return _curScene;
	}
	
	/// <summary>
	/// Returns to the recorded previous scene, or to the given default when none has been recorded
	/// yet.
	/// </summary>
	public void ChangePrevScene(SCENETYPE i_defNextScene)
	{
		if(_prevScene == SCENETYPE.NONE)
		{
			_prevScene = i_defNextScene;
		}

		ChangeNextScene(_prevScene);
	}

	public void ChangeNextScene(SCENETYPE i_nextScene)
	{
		if(i_nextScene == SCENETYPE.NONE) return;

		if( _android != null )
		{
			// Leaving a scene ordered after MAIN in SCENETYPE adds one more frame's time to the validity check's timer, beside AndroidBridgeLogin's Update.
			if(_curScene > SCENETYPE.MAIN)
			{
				_android.ValidCheck();
			}
		}

		// Reloading the scene that is already current leaves _prevScene as it was, so going back
		// still leads to the scene before it.
		if( _curScene != i_nextScene )
		{
			_prevScene = _curScene;
			_curScene = i_nextScene;
		}

		// A value with no case here updates the fields but loads nothing.
		switch(_curScene)
		{
		case SCENETYPE.LOGO :
			Application.LoadLevel ("Logo");
			break;
		case SCENETYPE.MAINLOADING :
			Application.LoadLevel ("Loading");
			break;
		case SCENETYPE.MAIN :
			Application.LoadLevel ("Main2");
			break;
		case SCENETYPE.MISSION :
			Application.LoadLevel ("Mission");
			break;
		case SCENETYPE.SHOP :
			Application.LoadLevel ("Shop2");
			break;
		case SCENETYPE.SQUAD :
			Application.LoadLevel ("Squad2");
			break;
		case SCENETYPE.SCENARIO :
			Application.LoadLevel ("Scenario2");
			break;
		case SCENETYPE.GAME :
			Application.LoadLevel ("Game3");
			break;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
