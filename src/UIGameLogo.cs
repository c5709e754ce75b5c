/*
 * Counts frame time from Start and, once more than 0.5 s has passed, activates the count panel.
 * _isPanelActive then stops the timer so this happens only once.
 */
using UnityEngine;
using SmartLocalization;

public class UIGameLogo : MonoBehaviour
{
    public GameObject _panelCount;
    private float _time;
    private bool _isPanelActive;

    // Use this for initialization
    void Start()
    {
        _time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isPanelActive)
        {
            _time += Time.deltaTime;
            if (_time > 0.5f)
            {
                _panelCount.SetActive(true);
                _isPanelActive = true;
            }
        }
    }
}
