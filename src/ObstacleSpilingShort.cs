/*
 * Keeps the spin and hit handling of ObstacleSpilingLong and only lowers MoveRate to 10.
 */
using UnityEngine;
/* ****************************************************************
 * 脚本挂点：冲浪者，短板
 ******************************************************************/
public class ObstacleSpilingShort : ObstacleSpilingLong {
	public override void Init(){
		TriggerMoveLength = 60;
		MoveRate = 10;
		AngleRate = 150;
	}
}
