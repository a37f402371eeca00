/*
 * Shows and hides a finger animation over one of a row of box slots, registering its object in
 * PopPackageLogic's list at start.
 */
using UnityEngine;

public class FingerRootManager : MonoBehaviour
{
    [SerializeField]
    private Animation fingerRootAnim;

    void Start()
    {
        PopPackageLogic.m_pIns.AllPackageParObjLst.Add(fingerRootAnim.gameObject);
    }

    public void ShowFinger(BOX_INDEX_TYPE _index)
    {
        fingerRootAnim.gameObject.SetActive(true);
        // X steps 110 per slot from -140, so index 2 gives 80.
        fingerRootAnim.transform.localPosition = new Vector3(-140 + (int)_index * 110, 30, 0);
    }

    public void HideFinger()
    {
        if (IsFingerShowing)
            fingerRootAnim.gameObject.SetActive(false);
    }

    public bool IsFingerShowing
    {
        get { return fingerRootAnim.gameObject.activeSelf; }
    }
}
