/*
 * Lets a returning player log in with the account name and access key that an earlier password
 * login saved in PlayerPrefs. The key is posted to the access-key check, and a zero result code
 * enters the mission scene. The box also opens the terms panel for joining and offers guest play
 * through a yes/no message box. It toggles an account combo that disables the other buttons while
 * it is open. Replies come through the shared WWWHelper event, which OnHttpRequest joins before a
 * request and leaves on the first reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIAutoLoginBox : MonoBehaviour
{
    public InputField _inputAccount;
    public GameObject _panelLoginBar;
    public GameObject _panelTerms;
    public UIMessageBox _panelMsgBox;
    public string _strAccessKey;
    public Image _imagePanel;
    public Sprite _sprCloseBox;
    public Sprite _sprOpenBox;

    public Button _btnLogin;
    public Button _btnJoin;
    public Button _btnGoogle;
    public Button _btnFacebook;
    public Button _btnGuest;
    public bool _isOpen = false;

    private string url = "https://authdev.example/apis/auth_request";
    private IDictionary<string, string> dic = new Dictionary<string, string>();
    private Dictionary<string, object> dicJson = new Dictionary<string, object>();

    public List<Account> _listAccount = new List<Account>();

    void Start()
    {
        // The password login box writes these keys after a successful login. If none were saved,
        // both values stay empty and OnClickLogin sends nothing.
        _inputAccount.text = PlayerPrefs.GetString("last_account", string.Empty);
        _strAccessKey = PlayerPrefs.GetString("last_accesskey", string.Empty);
    }

    public void OnClickLogin()
    {
        SoundManager.Instance().playUIClickSound();
        // A request needs a non-empty account field and a stored access key. Otherwise the click
        // sound plays and nothing is sent.
        if (_inputAccount.text.Length <= 0) return;
        if (_strAccessKey.Length > 0)
        {
            AutoLogin(_strAccessKey);
        }
    }

    void AutoLogin(string i_strAccessKey)
    {
        // The handler is added once before a request and removed in OnHttpRequest, so a second
        // click before the reply still gets one callback.
        var hp = WWWHelper.Instance;
        hp.OnHttpRequest -= OnHttpRequest;
        hp.OnHttpRequest += OnHttpRequest;
        // dic is shared between calls, so it is emptied first, because Add throws on a key left
        // over from an earlier request.
        dic.Clear();
        dic.Add("appcode", "3");
        dic.Add("appkey", "YOUR_APP_KEY");
        // OnHttpRequest switches on request id 101. The access key is passed to postHeader
        // separately from the form fields.
        WWWHelper.Instance.postHeader(101, "https://authdev.example/apis/check_access_key", dic, i_strAccessKey);
    }


    /// <summary>
    /// 회원 가입
    /// </summary>
    public void OnClickJoin()
    {
        gameObject.SetActive(false);
        _panelTerms.SetActive(true);
        // Passing 1 makes the terms panel return to this box when it closes. The password login
        // box passes 0.
        _panelTerms.SendMessage("Init", 1, SendMessageOptions.DontRequireReceiver);
        SoundManager.Instance().playUIClickSound();
    }
    /// <summary>
    /// 비회원(게스트) 가입
    /// </summary>
    public void OnClickGuest()
    {
        SoundManager.Instance().playUIClickSound();
        string str = LanguageManager.Instance.GetTextValue("MSG_LOGINWARNING");
        _panelMsgBox.SetMessage(100, str, MESSAGEBOXTYPE.YESNO, gameObject);
        _panelMsgBox.gameObject.SetActive(true);
    }

    public void OnClickCombo()
    {
        SoundManager.Instance().playUIClickSound();
        // While the combo is open, every login, join and guest button is disabled, and closing the
        // combo re-enables them all.
        _isOpen = !_isOpen;
        _imagePanel.sprite = _isOpen == true ? _sprOpenBox : _sprCloseBox;

        _btnLogin.interactable = !_isOpen;
        _btnJoin.interactable = !_isOpen;
        _btnGuest.interactable = !_isOpen;
        _btnGoogle.interactable = !_isOpen;
        _btnFacebook.interactable = !_isOpen;
    }

    /// <summary>
    /// The message id is ignored, so any OK logs in as Guest with the second flag false and moves
    /// to the mission scene.
    /// </summary>
    public void OnMessageOK(int i_idMessage)
    {
        GameData.Instance().Login("Guest", false);
        SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
    }

    public void OnClickLoginGoogle()
    {

        _panelMsgBox.SetSimpleMessage("Google 로그인");
        _panelMsgBox.gameObject.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }
    public void OnClickLoginFacebook()
    {

        _panelMsgBox.SetSimpleMessage("Facebook 로그인");
        _panelMsgBox.gameObject.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }

    void OnHttpRequest(int id, WWW www)
    {
        // The handler is detached first so the next request attaches it exactly once. An error
        // reply is only logged and leaves the box as it is.
        WWWHelper.Instance.OnHttpRequest -= OnHttpRequest;

        if (www.error != null)
        {
            Debug.Log("[Error] " + www.error);
            return;
        }
        Debug.Log("OnJoin " + www.text);
        dicJson = MyJson.Read(www.text);

        switch (id)
        {
            case 101:
                // A zero code logs in under the name typed in the field. Any other code shows the
                // server's message text. Replies with ids other than 101 are ignored.
                int code = int.Parse(dicJson["code"].ToString());
                if (code == 0)
                {
                    Dictionary<string, object> result = (Dictionary<string, object>)dicJson["result"];

                    GameData.Instance().Login(_inputAccount.text, true);
                    SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
                }
                else
                {
                    _panelMsgBox.SetSimpleMessage(dicJson["message"].ToString());
                    _panelMsgBox.gameObject.SetActive(true);
                }
                break;
        }
    }

    void Update()
    {
        
    }
}
