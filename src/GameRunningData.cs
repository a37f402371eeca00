using UnityEngine;

/// <summary>
/// Scene script holding the state of the game being played.
/// </summary>
public class GameRunningData : MonoBehaviour
{
    public static GameRunningData m_pIns = null;

    /// <summary>
    /// The timed coin/gem activity is running, so this run earns its rates.
    /// </summary>
    public bool m_bIsActivityAwared;

    /// <summary>
    /// The settings: switches and the language as stored.
    /// </summary>
    public GameConfig GameConfigInfo { get; private set; }

    void Awake()
    {
        m_pIns = this;
        GameConfigInfo = new GameConfig(LocalInfoLogic.m_pIns.GetString("LanguageType", LANGUAGE_TYPE.CHINESE.ToString()).Convert2EnumType<LANGUAGE_TYPE>());
    }
}
