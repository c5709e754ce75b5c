/*
 * Handles password login and keeps the list of accounts that have logged in on this device. Awake
 * loads the list from PlayerPrefs. After a successful login reply, the current account is updated
 * or appended with its new access key and recorded as the last account for the auto-login paths.
 * The whole list is then rewritten and saved before the mission scene opens. The box also opens
 * the terms panel, offers guest play, and closes back to the login bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UILoginBox : MonoBehaviour
{
    public InputField _inputAccount;
    public InputField _inputPassword;
    public GameObject _panelLoginBar;
    public GameObject _panelTerms;
    public UIMessageBox _panelMsgBox;
    public string _strAccessKey;
    private string url = "https://authdev.example/apis/auth_request";
    private IDictionary<string, string> dic = new Dictionary<string, string>();
    private Dictionary<string, object> dicJson = new Dictionary<string, object>();

    public List<Account> _listAccount = new List<Account>();

    void Awake()
    {
        // The list is stored as account_num plus indexed keys, so account_num 2 reads account0,
        // accesskey0, account1 and accesskey1. A missing count reads as 0 and leaves the list
        // empty.
        int count = PlayerPrefs.GetInt("account_num");
        for (int i=0;i<count;i++)
        {
            Account ua = new Account();
            ua._account = PlayerPrefs.GetString("account"+i, string.Empty);
            ua._access_key = PlayerPrefs.GetString("accesskey"+i, string.Empty);
            _listAccount.Add(ua);
        }

    }
    void Start()
    {
    }


    public void OnClickLogin()
    {
        SoundManager.Instance().playUIClickSound();
        // Both fields must be non-empty or nothing is sent. The password gets no other local
        // check.
        if (_inputAccount.text.Length <= 0) return;
        if (_inputPassword.text.Length <= 0) return;
        Login();
    }

    void Login()
    {
        WWWHelper hp = WWWHelper.Instance;
        hp.OnHttpRequest -= OnHttpRequest;
        hp.OnHttpRequest += OnHttpRequest;

        // Clearing dic before and after the post keeps keys from another call out of it, since Add
        // throws on a duplicate key.
        dic.Clear();
        dic.Add("appcode", "3");
        dic.Add("appkey", "YOUR_APP_KEY");
        dic.Add("id", _inputAccount.text);
        dic.Add("passwd", _inputPassword.text);
        WWWHelper.Instance.post(100, url, dic);
        dic.Clear();
    }
    /// <summary>
    /// 회원 가입
    /// </summary>
    public void OnClickJoin()
    {
        gameObject.SetActive(false);
        _panelTerms.SetActive(true);
        // Passing 0 makes the terms panel return to this box when it closes.
        _panelTerms.SendMessage("Init", 0, SendMessageOptions.DontRequireReceiver);
        SoundManager.Instance().playUIClickSound();
    }
    /// <summary>
    /// 비회원(게스트) 가입
    /// </summary>
    public void OnClickGuest()
    {
        SoundManager.Instance().playUIClickSound();
        string str = LanguageManager.Instance.GetTextValue("MSG_GUESTLOGIN");
        _panelMsgBox.SetMessage(100, str, MESSAGEBOXTYPE.YESNO, gameObject);
        _panelMsgBox.gameObject.SetActive(true);
    }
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
    public void OnClickClose()
    {
        _panelLoginBar.SetActive(true);
        gameObject.SetActive(  false);
        SoundManager.Instance().playUIClickSound();
    }

    Account FindAccount(string i_strAccount)
    {
        for (int i = 0;i<_listAccount.Count;++i)
        {
            // The match is an exact, case-sensitive string comparison. The first entry with that
            // name is returned, and null means the account is new.
            if (i_strAccount == _listAccount[i]._account) return _listAccount[i];
        }
        return null;
    }

    void OnHttpRequest(int id, WWW www)
    {
        WWWHelper.Instance.OnHttpRequest -= OnHttpRequest;

        if (www.error != null)
        {
            Debug.Log("[Error] " + www.error);
            return;
        }
        Debug.Log("OnJoin response received");
        dicJson = MyJson.Read(www.text);

        switch (id)
        {
            case 100:
                int code = int.Parse(dicJson["code"].ToString());
                // SaveCurAccount runs before the list is written, so a newly added account is
                // counted. For example, one stored account plus a new one writes account_num 2 and
                // fills index 1. Entries keep their positions, so earlier indices are rewritten
                // with the same accounts.
                if (code == 0)
                {
                    Dictionary<string, object> result = (Dictionary<string, object>)dicJson["result"];
                    SaveCurAccount(result);

                    PlayerPrefs.SetInt("account_num",_listAccount.Count);
                    for (int i = 0; i <_listAccount.Count; ++i)
                    {
                        Account account = _listAccount[i];
                        PlayerPrefs.SetString("account" + i, account._account);
                        PlayerPrefs.SetString("accesskey" + i, account._access_key);
                    }
                    // This single Save flushes the list together with last_account and
                    // last_accesskey, which SaveCurAccount set.
                    PlayerPrefs.Save();

                    GameData.Instance().Login(_inputAccount.text, true);
                    SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
                }
                else
                {
                    _panelMsgBox.SetSimpleMessage(dicJson["message"].ToString());
                    _panelMsgBox.gameObject.SetActive(true);
                }
                break;
            // Id 101 is the access-key check id that the auto-login boxes use. This branch logs in
            // without touching the stored list.
            case 101:
                int code1 = int.Parse(dicJson["code"].ToString());
                if (code1 == 0)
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
    private Account SaveCurAccount(Dictionary<string, object> i_result)
    {
        Account ua = FindAccount(_inputAccount.text);
        if (ua==null)
        {
            ua = new Account();
            ua._account = _inputAccount.text;
            ua._access_key = i_result["access_key"].ToString();
            _listAccount.Add(ua);
        }
        // The key is also refreshed for an existing account, so a returning account keeps the key
        // from its latest login.
        ua._access_key = i_result["access_key"].ToString();
        

        // UILoginBar and UIAutoLoginBox read these two values to offer the auto-login path.
        PlayerPrefs.SetString("last_account", ua._account);
        PlayerPrefs.SetString("last_accesskey", ua._access_key);
        return ua;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickClose();
        }
    }
}
