using UnityEngine;

public class SkyDoom : MonoBehaviour 
{
	
	// Update is called once per frame
	void Update () 
    {
        Vector3 rolePos = RoleControl.m_pIns.transform.position;

        // Follows the role in x and z only; the height stays at -2.
        transform.position = new Vector3(rolePos.x, -2f, rolePos.z);
	}
}
