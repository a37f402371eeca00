/*
 * Scrolls a material's main texture each frame; scrollSpeed is in offset units per second because
 * it is scaled by frame time.
 */
using UnityEngine;

public class LiquidEffect : MonoBehaviour 
{
    [SerializeField]
    private Material mat;
    [SerializeField]
    private Vector2 scrollSpeed;
    private Vector2 currentOffset = new Vector2();

	// Update is called once per frame
	void Update () 
    {
        currentOffset += scrollSpeed * Time.deltaTime;
        mat.SetTextureOffset("_MainTex", currentOffset);
	}
}
