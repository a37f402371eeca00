/*
 * Keeps this object on the surface under the role: each LateUpdate casts a ray down from one unit
 * above the role and places the object just above the hit point.
 */
using UnityEngine;

public class Shadow : MonoBehaviour 
{
    public static Shadow m_pIns = null;

    RaycastHit hit;
    int layerMask;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        layerMask = 1 << Common.COIN_LAYER;
        // Inverted so the ray hits every layer except the coin layer.
        layerMask = ~layerMask;
    }

    void LateUpdate()
    {
        Vector3 tmpV3 = RoleControl.m_pIns.transform.position;
        tmpV3 += Vector3.up;

        // Range is 100; with no hit, or a hit on a CameraRoot-tagged object, the position stays as
        // it was.
        if (Physics.Raycast(tmpV3, -Vector3.up, out hit, 100, layerMask))
        {
            if (!hit.transform.CompareTag("CameraRoot"))
            {
                transform.position = hit.point + new Vector3(0, 0.1f,0);
            }
        }
    }

    public void SetRenderEnable(bool able)
    {
        renderer.enabled = able;
    }
}
