/*
 * A moving obstacle with no hit handling of its own. It only sets a 60-unit trigger distance and a
 * rate of 12 units per second.
 */
using UnityEngine;
/* ****************************************************************
 * 脚本名称：ObstacleMovingEel
 * 脚本功能：移动的鳗鱼
 ******************************************************************/
public class ObstacleMovingEel : ObstacleMove {
	public override void Init(){
		TriggerMoveLength = 60;
		MoveRate = 12;
	}
}
