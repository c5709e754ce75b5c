/*
 * Collects a new account name and password, checks them locally and posts them as a join request.
 * A zero result code returns to the login panel and shows a completion message. A failed check or
 * a server error is shown in the shared message box and leaves the form open. The terms panel
 * opens this form and calls Init through SendMessage, and closing the form goes back to the terms
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UICreateAccount : MonoBehaviour
{
    public InputField _inputName;
    public InputField _inputPass;
    public InputField _inputConfirm;
    public GameObject _panelLogin;
    public GameObject _panelTerms;

    public Button _buttonJoin;
    public UIMessageBox _panelMsgBox;
    private string url = "https://authdev.example/apis/join_request";
    private IDictionary<string, string> dic = new Dictionary<string, string>();
    private Dictionary<string, object> dicJson = new Dictionary<string, object>();
    // Use this for initialization
    void Start()
    {
    }

    public void Init()
    {
        // Clearing all three fields on each entry keeps values from an earlier attempt out of the
        // next request.
        _inputName.text = string.Empty;
        _inputPass.text = string.Empty;
        _inputConfirm.text = string.Empty;
    }

    /// <summary>
    /// 회원가입
    /// </summary>
    public void OnClickJoin()
    {
        SoundManager.Instance().playUIClickSound();
        // The checks run in the order name, password, confirmation, and the first failure shows
        // its localized message and stops. Only length is tested, so a name made of spaces still
        // passes.
        if (_inputName.text.Length <= 0)
        {
            _panelMsgBox.SetSimpleMessage(LanguageManager.Instance.GetTextValue("HTTPERR_INPUT_NOACCOUNT"));
            _panelMsgBox.gameObject.SetActive(true);
            return;
        }
        if (_inputPass.text.Length <= 0)
        {
            _panelMsgBox.SetSimpleMessage(LanguageManager.Instance.GetTextValue("HTTPERR_INPUT_NOPASS"));
            _panelMsgBox.gameObject.SetActive(true);
            return;
        }
        if (_inputPass.text != _inputConfirm.text)
        {
            _panelMsgBox.SetSimpleMessage(LanguageManager.Instance.GetTextValue("HTTPERR_NOTEQUAL_CONFIRM"));
            _panelMsgBox.gameObject.SetActive(true);
            return;
        }
        // Added once, however many requests wait, and removed again in OnHttpRequest.
        WWWHelper.Instance.OnHttpRequest -= OnHttpRequest;
        WWWHelper.Instance.OnHttpRequest += OnHttpRequest;

        dic.Add("appcode", "3");
        dic.Add("appkey", "YOUR_APP_KEY");
        dic.Add("id", _inputName.text);
        dic.Add("passwd", _inputPass.text);
        WWWHelper.Instance.post(100, url, dic);

        // dic is cleared after the post so the next call can Add the same keys without a
        // duplicate-key exception.
        dic.Clear();
    }


    public void OnClickJoinGoogle()
    {

        _panelMsgBox.SetSimpleMessage("Google 회원 가입");
        _panelMsgBox.gameObject.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }
    public void OnClickJoinFacebook()
    {
        _panelMsgBox.SetSimpleMessage("Facebook 회원 가입");
        _panelMsgBox.gameObject.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }
    /// <summary>
    /// 닫기에서 이전 모드로 전환
    /// </summary>
    public void OnClickClose()
    {
        _panelTerms.SetActive(true);
        gameObject.SetActive(false);
        SoundManager.Instance().playUIClickSound();
    }

    void OnHttpRequest(int id, WWW www)
    {
        // The handler is detached on the first reply, whether it is an error or not, matching the
        // single attach in OnClickJoin. The request id is not checked.
        WWWHelper.Instance.OnHttpRequest -= OnHttpRequest;

        if (www.error != null)
        {
            Debug.Log("[Error] " + www.error);
            return;
        }
        Debug.Log("OnJoin " + www.text);
        dicJson = MyJson.Read(www.text);
        int code = int.Parse(dicJson["code"].ToString());
        // On success the login panel is shown before the message box, so the message appears over
        // the login panel.
        if (code == 0)
        {
            _panelLogin.SetActive(true);
            gameObject.SetActive(false);
            string str = LanguageManager.Instance.GetTextValue("HTTP_JOIN_COMPLETE");
            _panelMsgBox.SetSimpleMessage(str);
            _panelMsgBox.gameObject.SetActive(true);
        }
        else
        {
            _panelMsgBox.SetSimpleMessage(dicJson["message"].ToString());
            _panelMsgBox.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Escape acts like the close button on every frame while this panel is active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickClose();
        }
    }
}
