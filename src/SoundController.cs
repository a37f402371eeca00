using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script playing the UI and game sounds by name, while the sound switch of the settings is
/// on and the audio is not paused. Nothing is heard here: the sounds playing are kept by name.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController m_pIns = null;

    /// <summary>
    /// The sounds playing (looping ones such as "Time" until StopSound).
    /// </summary>
    public readonly HashSet<string> PlayingSounds = new HashSet<string>();

    /// <summary>
    /// The last sound played.
    /// </summary>
    public string LastSoundName { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void PlaySoundByName(string _name)
    {
        if (!GameRunningData.m_pIns.GameConfigInfo.SoundState || AudioListener.pause)
        {
            return;
        }
        LastSoundName = _name;
        PlayingSounds.Add(_name);
    }

    public void StopSound(string _name)
    {
        PlayingSounds.Remove(_name);
    }
}
