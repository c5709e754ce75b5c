/*
 * A reusable dialog. SetMessage fills in the text, remembers an id and a parent object, and lays
 * out either one centred OK button or OK and Cancel side by side, then shows itself. Each button
 * hides the dialog and plays a click sound. For YESNO dialogs only, it also sends OnMessageOK or
 * OnMessageCancel with the id to the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : MonoBehaviour {

	public Text _textMessage;
	/// <summary>
	/// -1 is the id that SetSimpleMessage passes.
	/// </summary>
	public int _idMessage = -1; 
	public MESSAGEBOXTYPE _type;
	
	public GameObject _buttonOK;
	public GameObject _buttonCancel;
	
	public GameObject _parentObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetSimpleMessage(string i_strMsg)
	{
		// The parent is null, so closing this box notifies no one.
		SetMessage(-1, i_strMsg, MESSAGEBOXTYPE.MESSAGE, null);
	}
	
	public void SetMessage(int i_idMessage, string i_strMsg, MESSAGEBOXTYPE i_type, GameObject i_parentObj)
	{
		Debug.Log(i_strMsg);
		
		_idMessage = i_idMessage;
		_textMessage.text = i_strMsg;
		_type = i_type;
		_parentObj = i_parentObj;
		
		switch(_type)
		{
		case MESSAGEBOXTYPE.MESSAGE:
			// Only x changes, so the buttons keep their y and z from the prefab layout.
			Vector3 pos = _buttonOK.transform.localPosition;
			pos.x = 0;
			_buttonOK.transform.localPosition = pos;
			_buttonCancel.SetActive(false);
		break;
		case MESSAGEBOXTYPE.YESNO:
			pos = _buttonOK.transform.localPosition;
			pos.x = -170;
			_buttonOK.transform.localPosition = pos;
			pos = _buttonCancel.transform.localPosition;
			pos.x = 170;
			_buttonCancel.transform.localPosition = pos;
			_buttonCancel.SetActive(true);
		break;
		}
		
		gameObject.SetActive(true);
	}
	
	public void OnClickOK()
	{
		gameObject.SetActive(false);
		SoundManager.Instance().playUIClickSound();
		
		if( _parentObj != null && _type == MESSAGEBOXTYPE.YESNO )
		{
			// DontRequireReceiver lets a parent without this handler close the box without an
			// error. Receivers tell their dialogs apart by the id.
			_parentObj.SendMessage("OnMessageOK", _idMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnCkickCancel()
	{
		gameObject.SetActive(false);
		SoundManager.Instance().playUIClickSound();
		
		if( _parentObj != null && _type == MESSAGEBOXTYPE.YESNO )
		{
			_parentObj.SendMessage("OnMessageCancel", _idMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
