/*
 * Health bar that floats two units above its target, faces the main camera, and fades out over a
 * second after each ResetTime. Init must come before Start, which stores the starting HP as the
 * full bar.
 */
using UnityEngine;
using Resource2;

public class ShowSlider : MonoBehaviour
{
    GameObject target;
    CanBeAttacked targetHP;
    int hpValue;

    UISlider _slider;
    UISlider slider
    {
        get
        {
            if (null == _slider)
            {
                _slider = transform.GetChild(0).GetComponent<UISlider>();
            }
            return _slider;
        }
    }

    float _timer;
    float timer
    {
        get { return _timer; }
        // Clamped at zero and copied into the slider's alpha, so the remaining time is the bar's
        // opacity.
        set
        {
            _timer = value;
            if (_timer < 0)
            {
                _timer = 0;
            }
            slider.alpha = _timer;
        }
    }

    public void Init(CanBeAttacked _canbeAttacked)
    {
        targetHP = _canbeAttacked;
        target = _canbeAttacked.gameObject;

    }
    void Start()
    {
        hpValue = targetHP.HPValue;
        gameObject.transform.localScale = targetHP.HPScale;
        slider.alpha = 0;
    }

    void Update()
    {
        // For example, 30 HP left of 120 at Start shows 0.25.
        slider.value = targetHP.HPValue / (float)hpValue;	
        transform.position = target.transform.position + new Vector3(0, 2f, 0);
        transform.rotation = CameraController.m_pIns.MainCamera.transform.rotation;

        timer -= Time.deltaTime;
    }
    public void ResetTime()
    {
        timer = 1.0f;
    }
}
