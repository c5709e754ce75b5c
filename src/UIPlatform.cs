/*
 * Sets up a banner whose two texts depend on whether GameData reports a login, and shows or hides
 * a web view panel on click. OnHttpRequest is a one-shot WWWHelper callback that logs either the
 * error or the response text.
 */
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;
using SmartLocalization;
using UnityEngine.SocialPlatforms;

public class UIPlatform : MonoBehaviour {

	public string _url;
	public GameObject _panelWebView;
	
	public Text _text1;
	public Text _text2;
	
	string url = "https://portal.example/main/sso_process";
	string urlPlatform = "http://portal.example/";
	
	// Use this for initialization
	void Start () {
	
		if( GameData.Instance()._isLogin )
		{
			_text1.text = string.Empty;
			_text2.text = LanguageManager.Instance.GetTextValue("COMMUNITY");
			// The logged-in layout clears the first text, so the second one is moved to another
			// spot.
			_text2.transform.localPosition = new Vector3(14, -12);
		}
		else
		{
			_text1.text = LanguageManager.Instance.GetTextValue("IFREGISTER");
			_text2.text = LanguageManager.Instance.GetTextValue("GIFTBOMB");
			_text2.transform.localPosition = new Vector3(-12, -24);
		}
	}
	
	public void OnClickClose()
	{
		_panelWebView.SetActive(false);
	}
	
	public void OnClickPlatform()
	{
		_panelWebView.SetActive(true);	
	}
	
	private void OnHttpRequest(int id, WWW www)
	{
		// Unsubscribing first means the handler runs once per subscription, on the error path as
		// well.
		WWWHelper.Instance.OnHttpRequest -= OnHttpRequest;
		
		if (www.error != null)
		{
			Debug.Log("[Error] " + www.error);
			return;
		}
		Debug.Log("OnJoin " +www.text);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
