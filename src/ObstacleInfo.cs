/*
 * Plain data for one obstacle to place: its ObstacleType, position, rotation, scale and which
 * animation it should use.
 */
using UnityEngine;

/// <summary>
/// Anim1 and Anim2 have values 1 and 2. Random.Range(1, 3) elsewhere picks between them, and their
/// names double as clip names.
/// </summary>
public enum AnimType {
	Rand,
	Anim1,
	Anim2,
	ForbidAnim,
	Error,
};
	
public struct ObstacleInfo {
	public ObstacleType ObstacleType;
	
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	
    public AnimType CurAnimType;
	
	public ObstacleInfo(ObstacleType _obstacleType, Vector3 _pos, Vector3 _rot, Vector3 _scale, AnimType _animType){
		CurAnimType = _animType;
		Rot = _rot;
		Scale = _scale;
		
		this.ObstacleType = _obstacleType;
		this.Pos = _pos;
	}
	
	/// <summary>
	/// Leaves the animation choice as Rand.
	/// </summary>
	public ObstacleInfo(ObstacleType _obstacleType, Vector3 _pos, Vector3 _rot, Vector3 _scale){
		CurAnimType = AnimType.Rand;
		Rot = _rot;
		
		this.ObstacleType = _obstacleType;
		this.Pos = _pos;
		this.Scale = _scale;
	}
}
