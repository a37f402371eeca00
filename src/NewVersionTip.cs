using UnityEngine;

/// <summary>
/// "A new version is out" notice ("HaveNewVersionPanel"). It has no close: while an update is
/// required the game does not play; its button opens the download address the server gave.
/// </summary>
public class NewVersionTip : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_DownloadNewVersion()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        Application.OpenURL(GameUIController.m_pIns.url);
    }
}
