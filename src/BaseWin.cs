using UnityEngine;

/// <summary>
/// The base of the panels that UILogic switches (PANEL_NAME).
/// </summary>
public class BaseWin : MonoBehaviour
{
}
