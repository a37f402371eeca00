/*
 * A still obstacle whose visibility callbacks are empty, so its collider is never switched by
 * visibility.
 */
using UnityEngine;

public class ObstacleBridge : ObstacleStill {
	
	public override void OnBecameInvisible(){
		
	}
	
	public override void OnBecameVisible(){
		
	}
}
