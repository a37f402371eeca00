using UnityEngine;

/// <summary>
/// The follow point of the bend piece the hero is on: where the road leads out of the bend, for
/// the hero's follow-point move to steer at. Null on a straight piece.
/// </summary>
public class RoadFollowPointManager
{
    public Transform CurFollowPoint4Role
    {
        get;
        private set;
    }

    /// <summary>
    /// Set by SceneBuilder when the hero enters a bend piece.
    /// </summary>
    public void SetFollowPoint(Transform _point)
    {
        CurFollowPoint4Role = _point;
    }

    public void Reset()
    {
        CurFollowPoint4Role = null;
    }
}
