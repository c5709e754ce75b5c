/*
 * Enables one area button only after the first mission-progress value reaches this area's
 * threshold, and labels it with the area's localized name or "?". When the button is unlocked, it
 * plays a short wipe that shrinks the lock image and then grows the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class UIAreaButton : MonoBehaviour
{
    public GameObject _objLock;
    public GameObject _objPanel;
    private float _time;
    public int _areaNum;
    public Text _textArea;

    public bool _isLock = true;
    public bool _isStartLock = true;

    public float _timeMax = 0.5f;

    void Start()
    {
        GameManager.Instance().SelectDefaultLanguage();

        // The area unlocks when _missionMax[0] is at least _areaNum * 10 - 1. For _areaNum 2 the
        // threshold is 19, and the label key is AREA3.
        _isStartLock = GameData.Instance()._missionMax[0] >= _areaNum * 10 - 1 ? false : true;
        GetComponent<Button>().interactable = !_isStartLock;

        if (!_isStartLock)
        {
            string szAreaKey = "AREA" + (_areaNum + 1);
            _textArea.text = LanguageManager.Instance.GetTextValue(szAreaKey);
        }
        else
        {
            _textArea.text = "?";
        }
    }
    public void Init()
    {
        // Reapplies the lock state computed in Start without reading GameData again.
        GetComponent<Button>().interactable = !_isStartLock;
    }
    // Update is called once per frame
    void Update()
    {
        if (_isLock && !_isStartLock)
        {
            _time += Time.deltaTime;

            // With _timeMax 0.5 this is 4, so the lock narrows to zero in the first 0.25 s and the
            // panel widens to full width in the last 0.25 s.
            float maxInverse = 2f / _timeMax;

            float scaleX = Mathf.Max(1f - maxInverse * _time, 0f);
            _objLock.transform.localScale = new Vector3(scaleX, 1f);

            scaleX = Mathf.Max(maxInverse * (_time - _timeMax * 0.5f), 0f);
            if (scaleX > 1f) scaleX = 1f;
            _objPanel.transform.localScale = new Vector3(scaleX, 1f);

            if (_time >= _timeMax)
            {
                _time = 0;
                _isLock = false;
                _objLock.SetActive(false);
            }
        }
    }
    }
