/*
 * Settings panel whose toggle handlers pass the chosen music, sound and tutorial states straight
 * to GameRunningData's GameConfigInfo; Awake publishes the instance as m_pIns.
 */
using UnityEngine;

public class SettingPanelLogic : MonoBehaviour {

    public static SettingPanelLogic m_pIns = null;


    private void Awake()
    {
        m_pIns = this;
    }

    public void Invoke_SetMusicState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetMusicState(_state);
    }

    public void Invoke_SetSoundState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetSoundState(_state);
    }

    public void Invoke_SetTutorialState(bool _state)
    {
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(_state);
    }
}
