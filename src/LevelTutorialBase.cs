/*
 * Base for the tutorial dialog sequences. Subclasses supply ContentLst, and this class shows a row
 * by index in DialogManager's shared box. TutorialDialogLogic shows the row only while the
 * tutorial is enabled. TutorialDialogLogicNew always shows it, hiding the current box first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡教程基类
/// </summary>
public abstract class LevelTutorialBase : TutorialDialogBase, ITriggerTutorialDialog
{
    #region 接口方法

    public abstract override List<Content> ContentLst
    {
        get;
    }
    #endregion

    #region 私有和保护成员
    /// <summary>
    /// 文件名
    /// </summary>
    [SerializeField]
    protected string contentFileName = "TutorialLv0";
    #endregion

    #region ITrigger成员
    public virtual bool TutorialDialogLogic(int _index)
    {
        if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            this.TutorialDialogLogicNew(_index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 教程对话框逻辑, 新的方式
    /// </summary>
    /// <param name="_index"></param>
    public virtual void TutorialDialogLogicNew(int _index)
    {
        // DialogIndex must be set before the box is shown, because the button's Invoke_NextAction
        // runs the action at ContentLst[DialogIndex]. destroyDialog hides the shared box, and
        // GetDialogPrefab then reactivates it.
        this.DialogIndex = _index;
        destroyDialog();
        DialogObj = DialogManager.m_pIns.GetDialogPrefab<LevelTutorialBase>(ContentLst[DialogIndex], this);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        // Hides the current box; DialogIndex and the cached list are kept.
        destroyDialog();
    }
    #endregion
}
