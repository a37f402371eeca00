using UnityEngine;

/// <summary>
/// "This is a new device" notice ("HaveNewDeviceIDPanel"), shown when the device id changed.
/// </summary>
public class NewDeviceIDTip : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_CloseNewDeviceIDTip()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
