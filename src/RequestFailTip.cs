using UnityEngine;

/// <summary>
/// "Network request failed" popup (the connection is down).
/// </summary>
public class RequestFailTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseRequestFailTip()
    {
        popPackageLogic.Invoke_CloseRequestFailTip();
    }
}
