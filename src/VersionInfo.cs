/*
 * Keeps a persistent object that labels the build as test or release, with an optional debug
 * suffix. It draws that label and _version at the bottom left unless both flags are off. Start
 * calls DisableSystemUI.DisableNavUI.
 */
using UnityEngine;

public class VersionInfo : MonoBehaviour {

	private static VersionInfo _instance;
	public string _version;
	public bool _testPlatform;
	
	public bool _debug = true;
	public bool _testmode = true;
	string _text;
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		_text = _testmode ? "Test Version" : "Release Version";
		if( _debug == true )
			_text += ", Debug";
	}
	
	void Start ()
	{
		DisableSystemUI.DisableNavUI ();
	}
	
	public static VersionInfo Instance()
	{
		return _instance;
	}
	
	void OnGUI()
	{
		if( !_debug && !_testmode )
			return;
		
		// The label sits 20 pixels above the bottom edge, so its 50-pixel-high rect extends past
		// the screen.
		Rect pos = new Rect( 0, Screen.height-20, 400, 50 );
		GUI.Label( pos, _text + " - " + _version );
	}
	
	void Update () {
		
	}
}
