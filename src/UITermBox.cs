/*
 * Shows the terms together with an agree toggle. Joining requires the toggle and opens the
 * account-input panel. Closing returns to whichever login panel opened the terms.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UITermBox : MonoBehaviour
{
    public GameObject _panelLogin;
    public GameObject _panelAutoLogin;
    public GameObject _panelInputAccount;
    public Toggle _toggleAgree;
    public Button _buttonJoin;
    public UIMessageBox _panelMsgBox;
    public int _prevPanel;
    // Use this for initialization
    void Start()
    {
    }

    public void Init(int i_panel)
    {
        // The password login box passes 0 and the auto-login box passes 1. OnClickClose uses this
        // value to choose the panel to return to, and any non-zero value means the auto-login box.
        _prevPanel = i_panel;
        _toggleAgree.isOn = false;
        _buttonJoin.interactable = true;
    }

    public void OnToggleAgree()
    {
        SoundManager.Instance().playUIClickSound();
    }
    public void OnClickJoin()
    {
        SoundManager.Instance().playUIClickSound();
        if (!_toggleAgree.isOn)
        {
            _panelMsgBox.SetSimpleMessage(LanguageManager.Instance.GetTextValue("HTTPERR_CHECK_TEARMS"));
            _panelMsgBox.gameObject.SetActive(true);
            return;
        }
        gameObject.SetActive(false);
        _panelInputAccount.SetActive(true);
        // Calling Init with no argument makes the account form clear its fields.
        _panelInputAccount.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
    }
    public void OnClickClose()
    {
        gameObject.SetActive(false);
        if (_prevPanel == 0)
        {
            _panelLogin.SetActive(true);
        }
        else
        {
            _panelAutoLogin.SetActive(true);
        }

        SoundManager.Instance().playUIClickSound();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the panel the same way the close button does.
            OnClickClose();
        }
    }
}
