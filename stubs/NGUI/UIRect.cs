// Stands in for NGUI's UIRect: the base of everything drawn in a panel, with an alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
