using UnityEngine;

/// <summary>
/// "First candy purchase counts double" notice of the powerups panel.
/// </summary>
public class FirstBuyGemDoubleTip : MonoBehaviour
{
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseFirstBuyGemDoubleTip()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
