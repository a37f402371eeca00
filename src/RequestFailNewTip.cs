using UnityEngine;

/// <summary>
/// Request-failed popup with a text set by the caller. Also loaded as "Tip_FunnyRankNotOpen"
/// without Init, so closing does not go through PopPackageLogic.
/// </summary>
public class RequestFailNewTip : MonoBehaviour
{
    [SerializeField]
    private UILabel contentTxt;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void SetContent(string _content)
    {
        contentTxt.SetText(_content);
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseRequestFailNewTip()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
