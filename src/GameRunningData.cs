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

    void Awake()
    {
        m_pIns = this;
    }
}
