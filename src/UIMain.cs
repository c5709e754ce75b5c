/*
 * Runs the title screen. It grows the logo and fades in an effect image, and once the logo reaches
 * full size it starts the platform login through the Android bridge after a short delay. The login
 * result string decides between a guest login and a member login, and then the mission scene
 * opens. Once login has started, Escape opens a yes/no message box that asks whether to quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIMain : MonoBehaviour
{
    public GameObject _objLogo;
    public GameObject _objStartButton;
    public Text _objStartText;
    public Image _imageEffect;

    private bool _isQueryGameExit;
    private bool _isStartLogin;

    public float _logoScale;

    public float _timeBlink;

    public float _curAlpha;
    public float _targetAlpha = 1f;

    public GameObject _panelLoginMinibar;
    public GameObject _panelLoginBox;
    public GameObject _panelJoin;
    public GameObject _panelCreateAccount;
    public string _email;
    public UIMessageBox _panelMsgBox;

    public AndroidBridgeLogin _androidlogin;

    // Use this for initialization
    void Start()
    {
        GameManager.Instance().SelectDefaultLanguage();
        _logoScale = 0;
        _timeBlink = 0;

        Color color = _imageEffect.color;
        color.a = _curAlpha;
        _imageEffect.color = color;
        _objLogo.transform.localScale = Vector3.zero;

        // SceneManager receives the bridge assigned in the inspector. The field is then replaced
        // by the bridge singleton, which OnClickCallLogin uses.
        SceneManager.Instance()._android = _androidlogin;
        _androidlogin = AndroidBridgeLogin.Instance();
    }

    public void OnClickGameStart()
    {
        SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
    }

    public void OnClickGameExit()
    {
        _isQueryGameExit = true;
        string str = LanguageManager.Instance.GetTextValue("QUERY_EXITGAME");
        _panelMsgBox.SetMessage(100, str, MESSAGEBOXTYPE.YESNO, gameObject);
        _panelMsgBox.gameObject.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }

    /// <summary>
    /// The message id is ignored, and the exit query is the only shown message box that uses this
    /// receiver, so any OK quits.
    /// </summary>
    public void OnMessageOK(int i_idMessage)
    {
        Application.Quit();
    }
    public void OnMessageCancel(int i_idMessage)
    {
        // Cancelling the exit query turns the Escape check in Update back on without starting
        // login again.
        _isStartLogin = true;
    }

    public void OnClickLogin()
    {
        _panelLoginMinibar.SetActive(false);
        _panelLoginBox.SetActive(true);
        SoundManager.Instance().playUIClickSound();
    }

    void OnLoginResult(string i_strParam)
    {
        Dictionary<string, object> json = MyJson.Read(i_strParam);

        // The result must contain CODE, PARAM_LOGIN_TYPE and PARAM_USER_UID, and the UID is read
        // for the log line even for guests. Type GUEST logs in as GUEST with the member flag
        // false. Any other type logs in with the UID and true.
        int code = int.Parse(json["CODE"].ToString());
        string type = json["PARAM_LOGIN_TYPE"].ToString();
        print("UIMain_OnLoginResult : "+code+", "+type+", "+ json["PARAM_USER_UID"].ToString());
        if (code == 0)
        {
            _objStartButton.SetActive(false);
            SoundManager.Instance().playBGMSound("SoundU/PB_BGM_NO4_2");
            bool isGuest = type.Equals("GUEST");
            string email = isGuest ? "GUEST" : json["PARAM_USER_UID"].ToString();
            GameData.Instance().Login(email, !isGuest);
            SceneManager.Instance().ChangeNextScene(SCENETYPE.MISSION);
        }
    }
    /// <summary>
    /// 사운드 테스트
    /// </summary>
    public void OnClickSoundTest()
    {
        // The int overload of Random.Range excludes its maximum, so this picks 0 or 1 with equal
        // chance.
        int soundType = Random.Range(0, 2);
        if (soundType == 0)
        {
            SoundManager.Instance().playSound("Sound/FXSnd_critical1");
        }
        else
        {
            SoundManager.Instance().playSound("Sound/FXSnd_Click02");
        }
    }

    public void OnClickCallLogin()
    {
        _androidlogin.StartLogin();
    }

    public IEnumerator StartCallLogin()
    {
        yield return new WaitForSeconds(0.2f);

        OnClickCallLogin();
        // The start button is shown after the login call, and a successful OnLoginResult hides it
        // again.
        _objStartButton.SetActive(true);
    }

    void OnApplicationFocus(bool focusStatus)
    {

    }
    void OnApplicationPause(bool i_pause)
    {
        print("OnApplicationPause : " + i_pause);
    }
    void Update()
    {
        if (_isStartLogin)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _isStartLogin = false;
                OnClickGameExit();
            }
        }

        // Each frame the scale moves 10 percent of the way to 1, so from 0 it goes to 0.1 and then
        // 0.19. It snaps to 1 once it is within 0.01. After that this branch keeps running every
        // frame, but _isStartLogin prevents a second login.
        if (_logoScale <= 1f)
        {
            _logoScale += 0.1f * (1f - _logoScale);
            if (Mathf.Abs(_logoScale - 1f) < 0.01f)
            {
                _logoScale = 1f;
                _objLogo.transform.localScale = new Vector3(_logoScale, _logoScale);
                // Login starts once, because _isStartLogin stays set. After Escape clears that
                // flag, the exit-query flag blocks a restart.
                if (!_isStartLogin && !_isQueryGameExit)
                {
                    _isStartLogin = true;
                    StartCoroutine(StartCallLogin());
                }
            }
            _objLogo.transform.localScale = new Vector3(_logoScale, _logoScale);
        }



        // The alpha moves half a percent of the remaining gap each frame, so the fade toward
        // _targetAlpha is slow and depends on the frame rate.
        _curAlpha += 0.005f * (_targetAlpha - _curAlpha);
        Color color = _imageEffect.color;
        color.a = _curAlpha;
        _imageEffect.color = color;

        if (Random.Range(0, 100) <= 0)
        {
        }
    }
}
