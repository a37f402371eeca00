/*
 * Each frame, plays OpenAnim while the object is between 0 and 30 units ahead of the role along z.
 */
using UnityEngine;

public class RoadFllower : MonoBehaviour {
	public Animation OpenAnim;
	
	void Update(){
		if(this.transform.position.z - RoleControl.m_pIns.transform.position.z > 0 
			&& this.transform.position.z - RoleControl.m_pIns.transform.position.z < 30){
			OpenAnim.Play();
		}
	}
}
