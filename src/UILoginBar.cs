/*
 * Chooses the login path from the title bar. With both a saved account and a saved access key it
 * opens the auto-login box, and otherwise it opens the password login box. It also offers guest
 * play through a yes/no message box. It holds an access-key check whose reply logs in under the
 * account name read at the last login click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class UILoginBar : MonoBehaviour
{
    public GameObject _panelLoginBox;
    public GameObject _panelAutoLoginBox;
    public UIMessageBox _panelMsgBox;
    private string _strLastAccount;

    private IDictionary<string, string> dic = new Dictionary<string, string>();
    private Dictionary<string, object> dicJson = new Dictionary<string, object>();

    // Use this for initialization
    void Start()
    {
    }


    public void OnClickLogin()
    {
        SoundManager.Instance().playUIClickSound();
        // Both values are read fresh on each click. The account name is kept in _strLastAccount,
        // which the access-key reply below uses as the login name.
        _strLastAccount = PlayerPrefs.GetString("last_account", string.Empty);
        string strAccessKey = PlayerPrefs.GetString("last_accesskey", string.Empty);

        if (_strLastAccount != string.Empty && strAccessKey != string.Empty)
        {
            gameObject.SetActive(false);
            _panelAutoLoginBox.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            _panelLoginBox.SetActive(true);
        }

    }
    /// <summary>
    /// 비회원(게스트) 가입
    /// </summary>
    public void OnClickGuest()
    {
        SoundManager.Instance().playUIClickSound();
        string str = LanguageManager.Instance.GetTextValue("MSG_GUESTLOGIN");
        // Uses message id 200. OnMessageOK ignores the id and logs in as Guest.
        _panelMsgBox.SetMessage(200, str, MESSAGEBOXTYPE.YESNO, gameObject);
        _panelMsgBox.gameObject.SetActive(true);
    }
    public void OnMessageOK(int i_idMessage)
    {
        GameData.Instance().Login("Guest", false);
        SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
    }
    void AutoLogin(string i_strAccessKey)
    {
        var hp = WWWHelper.Instance;
        hp.OnHttpRequest += OnHttpRequest;
        dic.Clear();
        dic.Add("appcode", "3");
        dic.Add("appkey", "YOUR_APP_KEY");
        WWWHelper.Instance.postHeader(101, "https://authdev.example/apis/check_access_key", dic, i_strAccessKey);
    }
    void OnHttpRequest(int id, WWW www)
    {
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
                // A zero code logs in with the account read in OnClickLogin and enters the mission
                // scene. Any other code shows the server message, and ids other than 101 are
                // ignored.
                int code = int.Parse(dicJson["code"].ToString());
                if (code == 0)
                {
                    GameData.Instance().Login(_strLastAccount, true);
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
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
    }
}
