using UnityEngine;

/// <summary>
/// A plain message tip with one button that closes it (network trouble, a season that is over).
/// </summary>
public class CommonTip : MonoBehaviour
{
    [SerializeField]
    private UILabel contentTxt;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _show, string _content)
    {
        contentTxt.SetText(_content);
        gameObject.SetActive(_show);
    }

    public void Invoke_CloseCommonTip()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
