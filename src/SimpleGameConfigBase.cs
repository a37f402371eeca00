/// <summary>
/// Music, sound and tutorial switches, kept in storage; the constructor's music and sound values
/// are the defaults used while nothing is stored. The tutorial switch is TutorialControl's on/off
/// (on for a fresh install, off once the tutorial is finished).
/// </summary>
public class SimpleGameConfigBase
{
    public bool MusicState { get; private set; }
    public bool SoundState { get; private set; }
    public bool TutorialState { get { return Singleton<TutorialControl>.Instance.IsTutorialEnable; } }

    public SimpleGameConfigBase(bool _musicState, bool _soundState, bool _tutorialState)
    {
        MusicState = LocalInfoLogic.m_pIns.GetBool("MusicState", _musicState);
        SoundState = LocalInfoLogic.m_pIns.GetBool("SoundState", _soundState);
    }

    public void SetMusicState(bool _state)
    {
        MusicState = _state;
        LocalInfoLogic.m_pIns.SetBool("MusicState", _state);
    }

    public void SetSoundState(bool _state)
    {
        SoundState = _state;
        LocalInfoLogic.m_pIns.SetBool("SoundState", _state);
    }

    public void SetTutorialState(bool _state)
    {
        Singleton<TutorialControl>.Instance.IsTutorialEnable = _state;
    }
}
