using UnityEngine;

/// <summary>
/// Scene script playing the background music tracks by number. The track chosen is kept; it is
/// heard while the music switch of the settings is on and the audio is not paused.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController m_pIns = null;

    /// <summary>
    /// The track chosen, 0 before any.
    /// </summary>
    public int CurMusicIndex { get; private set; }

    /// <summary>
    /// The track's name under Resources.
    /// </summary>
    public string CurMusicName
    {
        get { return "Music/Music" + CurMusicIndex; }
    }

    public bool IsPlaying
    {
        get { return CurMusicIndex > 0 && GameRunningData.m_pIns.GameConfigInfo.MusicState && !AudioListener.pause; }
    }

    void Awake()
    {
        m_pIns = this;
    }

    public void PlayMusicByIndex(int _index)
    {
        CurMusicIndex = _index;
    }
}
