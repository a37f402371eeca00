using UnityEngine;

/// <summary>
/// The hero's move along the road (RoleMoveType.Foward): a point on the middle lane (PathPos)
/// that goes forward, heading Yaw. On a bend piece it steers at the piece's follow point
/// (RotatePos); on a straight piece it keeps its heading. The hero stands beside PathPos by its
/// lane offset.
/// </summary>
public class RoleMoveFollowPoint
{
    public Vector3 PathPos { get; private set; }
    public float Yaw { get; private set; }

    /// <summary>
    /// The point the move steers at: the bend's follow point, else a point straight ahead.
    /// </summary>
    public Vector3 RotatePos { get; private set; }

    public RoleMoveFollowPoint(Vector3 _pathPos, float _yaw)
    {
        PathPos = _pathPos;
        Yaw = _yaw;
        RotatePos = _pathPos + Forward;
    }

    public Quaternion Rotation
    {
        get { return Quaternion.Euler(0, Yaw, 0); }
    }

    public Vector3 Forward
    {
        get { return Rotation * Vector3.forward; }
    }

    public Vector3 Right
    {
        get { return Rotation * Vector3.right; }
    }

    /// <summary>
    /// Goes _distance forward, first turning to the follow point if there is one.
    /// </summary>
    public void Move(float _distance)
    {
        Transform point = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role;
        if (point != null)
        {
            RotatePos = point.position;
            Vector3 dir = RotatePos - PathPos;
            if (dir.x * dir.x + dir.z * dir.z > 0.0001f)
            {
                Yaw = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
            }
        }
        PathPos += Forward * _distance;
        if (point == null)
        {
            RotatePos = PathPos + Forward;
        }
    }
}
