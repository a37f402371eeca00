// Stands in for NGUI's UIWidgetContainer: the base of scripts that manage widgets (grids, bars, tweens).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
