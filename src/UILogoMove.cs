/*
 * Slides this object in from the left, holds it at the centre and slides it off to the right, then
 * activates the next object. The vertical scale shrinks as the object moves away from the centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILogoMove : MonoBehaviour
{
    public GameObject _nextObj;
    private float _time;
    private int _mode;
    private float _timeMax = 1f;
    private Vector3 _goalPos = new Vector3(2500f, 0);

    // Use this for initialization
    void Start()
    {
        gameObject.transform.localPosition = new Vector2(-2500, 0);
        _timeMax = 0.7f;
    }

    // Update is called once per frame
    void Update()
    {
        _time += Time.deltaTime;
        // Phase 0 slides in for 0.7 s, phase 1 holds for 1.2 s, and phase 2 slides out for 0.7 s.
        // Reaching phase 3 activates _nextObj. Later phases match no case, so the activation
        // happens once.
        if (_time >= _timeMax)
        {
            _time = 0;
            _mode++;
            switch (_mode)
            {
                case 1:
                    _timeMax = 1.2f;
                    break;
                case 2:
                    _timeMax = 0.7f;
                    break;
                case 3:
                    if (_nextObj != null)
                        _nextObj.SetActive(true);
                    break;
            }
        }

        switch (_mode)
        {
            // Each frame covers a fifth of the remaining distance. This step is not scaled by
            // deltaTime, so the speed depends on the frame rate.
            case 0: gameObject.transform.localPosition += 0.2f * -gameObject.transform.localPosition;
                break;
            case 1:
                break;
            case 2: gameObject.transform.localPosition += 0.2f * (_goalPos - gameObject.transform.localPosition);
                break;
        }

        // An x of 0 gives scale 1 and an |x| of 300 gives 0.8. Anything at or beyond 750 is
        // clamped to 0.5.
        float scaleY = (1500f - Mathf.Abs(gameObject.transform.localPosition.x)) / 1500f;
        if (scaleY < 0.5f)
        {
            scaleY = 0.5f;
        }
        Vector3 temp = gameObject.transform.localScale;
        temp.y = scaleY;
        gameObject.transform.localScale = temp;
    }
}
