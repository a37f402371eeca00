using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script playing the characters' voice lines: a speaker prefix ("Mum_", "Dad_", ...) and
/// the line's name. It follows the sound switch of the settings; the lines playing are kept by
/// their full name.
/// </summary>
public class SoundPlayerController : MonoBehaviour
{
    public static SoundPlayerController m_pIns = null;

    public readonly List<string> PlayingVoices = new List<string>();

    void Awake()
    {
        m_pIns = this;
    }

    public void PlaySoundByName(string _type, string _name)
    {
        if (!GameRunningData.m_pIns.GameConfigInfo.SoundState || AudioListener.pause)
        {
            return;
        }
        PlayingVoices.Add(_type + _name);
    }

    /// <summary>
    /// Fades out the lines of one speaker prefix; an empty prefix fades out every line.
    /// </summary>
    public void FadeSoundByType(string _type)
    {
        PlayingVoices.RemoveAll(_voice => _voice.StartsWith(_type));
    }
}
