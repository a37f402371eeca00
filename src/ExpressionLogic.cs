using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The face of a hero model: Mouths holds its mouth shapes; the first is the plain face.
/// </summary>
public class ExpressionLogic : MonoBehaviour
{
    public List<GameObject> Mouths = new List<GameObject>();

    public int CurMouth { get; private set; }
    public int CurRoleType { get; private set; }

    /// <summary>
    /// Back to the plain face.
    /// </summary>
    public void MadeAFaceReset()
    {
        showMouth(0);
    }

    /// <summary>
    /// Hero _roleType pulls one of its mouth shapes at random.
    /// </summary>
    public void RandomChangeMouth(int _roleType)
    {
        CurRoleType = _roleType;
        showMouth(Random.Range(0, Mouths.Count));
    }

    private void showMouth(int _index)
    {
        CurMouth = _index;
        for (int i = 0; i < Mouths.Count; i++)
        {
            Mouths[i].SetActive(i == _index);
        }
    }
}
