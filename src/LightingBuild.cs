/*
 * Every three seconds, spawns the first prefab of PrefabInterface's effect list at the role and
 * parents it to the role. It then offsets the prefab 10 up and 35 along the role's local z, plus a
 * random sideways x shift.
 */
using UnityEngine;

public class LightingBuild : MonoBehaviour {
    private float m_Timer = 0f;
    public GameObject Camera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        m_Timer += Time.deltaTime;

        if (m_Timer > 3f)
        {
            m_Timer = 0;
            Vector3 pos = RoleControl.m_pIns.gameObject.transform.position;
            GameObject lightObj = (GameObject)GameObject.Instantiate(PrefabInterface.m_pIns.m_EffectList[0], pos, Quaternion.identity);

            lightObj.transform.parent = RoleControl.m_pIns.gameObject.transform;
            // Integer arguments make this an int from -15 to 14.
            float offsetPos = Random.Range(-15, 15);
            lightObj.transform.localPosition += new Vector3(offsetPos, 10, 35f);
        }
	}
}
