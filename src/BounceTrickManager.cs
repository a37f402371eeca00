using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bounce pads (tag BounceTrickStr) the hero has bounced on this run: each pad bounces once,
/// and BounceCount counts the bounces. Reset forgets them for the next run.
/// </summary>
public class BounceTrickManager
{
    private HashSet<GameObject> usedPadSet = new HashSet<GameObject>();

    public int BounceCount
    {
        get { return usedPadSet.Count; }
    }

    /// <summary>
    /// True the first time the hero meets _pad this run.
    /// </summary>
    public bool Bounce(GameObject _pad)
    {
        return usedPadSet.Add(_pad);
    }

    public void Reset()
    {
        usedPadSet.Clear();
    }
}
