using UnityEngine;

/// <summary>
/// "The box slots are full" warning. A FailTip opened from it closes it when answered.
/// </summary>
public class FullBoxWarningTip : MonoBehaviour
{
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseFullBoxWarning()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
