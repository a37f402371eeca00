/*
 * A minimal popup that can be shown, hidden or closed from a button. Init only stores the
 * PopPackageLogic reference.
 */
using UnityEngine;

public class VipGoldEXAwardTip : MonoBehaviour {
    private PopPackageLogic popPackageLogic;
    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
}
