using System;
using UnityEngine;

/// <summary>
/// The shared fail dialog ("RequestFailEndlessTip"): a title, a text and two buttons, each with its
/// own word, hint and callback, all set by InitContent before it shows.
/// </summary>
public class FailTip : MonoBehaviour
{
    [SerializeField] private UILabel tipTxt;
    [SerializeField] private UILabel contentTxt;
    [SerializeField] private GameObject btn1Obj;
    [SerializeField] private GameObject btn2Obj;
    [SerializeField] private UILabel btn1ContentTxt;
    [SerializeField] private UILabel btn2ContentTxt;
    [SerializeField] private UILabel btn1TipTxt;
    [SerializeField] private UILabel btn2TipTxt;

    private PopPackageLogic popPackageLogic;
    private Action btn1CallBack;
    private Action btn2CallBack;
    // 从满箱提示打开时，回答后一并关闭
    private FullBoxWarningTip fullBoxWarningTip;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    /// <summary>
    /// A button whose word is empty is hidden, so a one-button dialog passes an empty second word.
    /// </summary>
    public void InitContent(string _tip, string _content, string _btn1Content, string _btn2Content, string _btn1Tip,
        string _btn2Tip, Action _btn1CallBack, Action _btn2CallBack, FullBoxWarningTip _fullBoxWarningTip)
    {
        tipTxt.SetText(_tip);
        contentTxt.SetText(_content);
        btn1ContentTxt.SetText(_btn1Content);
        btn2ContentTxt.SetText(_btn2Content);
        btn1TipTxt.SetText(_btn1Tip);
        btn2TipTxt.SetText(_btn2Tip);
        btn1Obj.SetActive(!string.IsNullOrEmpty(_btn1Content));
        btn2Obj.SetActive(!string.IsNullOrEmpty(_btn2Content));
        btn1CallBack = _btn1CallBack;
        btn2CallBack = _btn2CallBack;
        fullBoxWarningTip = _fullBoxWarningTip;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_Btn1()
    {
        answer(btn1CallBack);
    }

    public void Invoke_Btn2()
    {
        answer(btn2CallBack);
    }

    /// <summary>
    /// Closes the dialog (and the warning it came from) before the callback, which may open another.
    /// </summary>
    private void answer(Action _callBack)
    {
        Show(false);
        if (fullBoxWarningTip != null)
        {
            fullBoxWarningTip.Show(false);
            fullBoxWarningTip = null;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        if (_callBack != null)
        {
            _callBack();
        }
    }
}
