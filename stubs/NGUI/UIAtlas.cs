// Stands in for NGUI's UIAtlas: the sprite sheet a UISprite draws from, known by its object name
// (no art here, so it holds no images).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
