using UnityEngine;

/// <summary>
/// The complaint (customer service) information popup of the init panel.
/// </summary>
public class ComplainTip : MonoBehaviour
{
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseComplainTip()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
