using UnityEngine;

/// <summary>
/// Scene script pausing and resuming all of the game's audio (the listener).
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetPause(bool _pause)
    {
        AudioListener.pause = _pause;
    }
}
