using UnityEngine;

/// <summary>
/// Scene script that switches the panels; the game opens on the start panel.
/// </summary>
public class UILogic : MonoBehaviour
{
    public static UILogic m_pIns = null;

    public PANEL_NAME CurPanelName { get; private set; }

    void Awake()
    {
        m_pIns = this;
        CurPanelName = PANEL_NAME.INIT_PANEL;
    }
}
