using UnityEngine;
/* ****************************************************************
 * 脚本挂点：一组障碍物的组合，不是单个障碍物
 ******************************************************************/
public class StuffFishMoveLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
