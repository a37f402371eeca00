/*
 * Holds a renderer reference for a suit, assigned on the object.
 */
using UnityEngine;
using Resource2;

public class SpecialSuit : MonoBehaviour
{
	public Renderer SuitRender;
}
