using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 教程对话基类
/// </summary>
public abstract class TutorialDialogBase : MonoBehaviour, IInvokeAction
{
    /// <summary>
    /// 对话索引
    /// </summary>
    public int DialogIndex;

    /// <summary>
    /// 对话内容集合
    /// </summary>
    protected List<Content> contentLst;

    /// <summary>
    /// 对话的物体
    /// </summary>
    public GameObject DialogObj;
   
    /// <summary>
    /// 对话内容list
    /// </summary>
    public abstract List<Content> ContentLst
    {
        get;
    }

    #region 成员函数
    /// <summary>
    /// 删除动画对话框
    /// </summary>
    protected virtual void destroyDialog()
    {
        // Only hides the panel and drops this reference. The panel is one shared object that
        // DialogManager reuses for every dialogue.
        if (null != this.DialogObj)
        {
            this.DialogObj.SetActive(false);
            this.DialogObj = null;
        }
    }

    /// <summary>
    /// 在对话结束后需要触发的事件
    /// </summary>
    public virtual void Invoke_NextAction()
    {
        // A tap while the text is still typing only shows the full text. A tap after that runs the
        // current step's NextAction, which must be set.
        if (UIDialogShow.m_pIns.ShowOver)
        {
            ContentLst[DialogIndex].NextAction();
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
    #endregion
}
