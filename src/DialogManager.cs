/*
 * Shows one reusable tutorial dialog box and two hint animations: a finger tap and an arrow. Other
 * code reaches it through the static instance that Awake sets. GetDialogPrefab picks a layout row
 * from the DialogConfig CSV by role and side, places the role icon and text, and slides the box in
 * with a tween. It then hands the text to UIDialogShow and wires the box's Mask button to the
 * caller's Invoke_NextAction. The prefab and its child parts are each loaded or found on first use
 * and then reused, so every call works on the same object. ForceClick and ResetForceClick raise
 * OnFingerAnimShowEvent with true or false so listeners can follow the finger hint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour
{
    #region UnityEngine成员
    [SerializeField]
    private AnimationCurve animCurveTemplate;
    #endregion

    #region 重要事件
    public event System.Action<bool> OnFingerAnimShowEvent;
    #endregion

    #region 公共静态成员
    /// <summary>
    /// Set by Awake, so a call made before this object wakes sees null, and a later DialogManager
    /// replaces it.
    /// </summary>
    public static DialogManager m_pIns = null;
    #endregion

    #region UnityEngine成员函数
    void Awake()
    {
        m_pIns = this;
    }
    #endregion

    #region 私有和保护成员

    /// <summary>
    /// DialogConfig列表
    /// </summary>
    private IList<DialogConfig> _dialogConfigLst;

    /// <summary>
    /// 对话框预制件
    /// </summary>
    private TweenPosition _dialogObjTweenPos;

    /// <summary>
    /// 内容
    /// </summary>
    private UILabel _content;

    /// <summary>
    /// 按钮
    /// </summary>
    private UIButton _btn;

    /// <summary>
    /// 背景
    /// </summary>
    private UISprite _bg;

    /// <summary>
    /// 人物动画图片
    /// </summary>
    private UISprite _roleIcon;

    /// <summary>
    /// 委托
    /// </summary>
    private EventDelegate curDelegate;

    /// <summary>
    /// 手指触碰动画
    /// </summary>
    [SerializeField]
    private Animation forceClickAnim;

    /// <summary>
    /// 指向箭头动画
    /// </summary>
    [SerializeField]
    private Animation arrowTipAnim;
    #endregion

    #region 属性方法

    /// <summary>
    /// DialogConfig列表
    /// </summary>
    private IList<DialogConfig> dialogConfigLst
    {
        get
        {
            // The list is loaded from CSV/DialogConfig once, then cached.
            if (null == _dialogConfigLst)
            {
                _dialogConfigLst = CSVTools.LoadAndAnalyse<DialogConfig>("CSV/DialogConfig");
            }
            return _dialogConfigLst;
        }
    }

    /// <summary>
    /// Maps role and side to a row of the DialogConfig list: the left side (Direction true) gives
    /// role*2-1 and the right side gives role*2-2. For a role value of 2, left gives row 3 and
    /// right gives row 2. A role value of 1 reaches rows 1 and 0.
    /// </summary>
    private int computeIndex(Content _content)
    {
        int index = ((int)(_content.RoleType)) * 2 - 1;
        if (!_content.Direction) { index--; }

        return index;
    }

    /// <summary>
    /// 对话框预制件
    /// </summary>
    private TweenPosition dialogObjTweenPos
    {
        get
        {
            if (null == _dialogObjTweenPos)
            {
                TweenPosition localDialogObj = Resources.Load<TweenPosition>("Prefabs/Dialog/Dialog");
                _dialogObjTweenPos = Instantiate(localDialogObj);
                // Runs when the slide-in tween ends. Switching the background object off and on
                // makes its components run their disable and enable steps again. The lambda reads
                // dialogObjTweenPos, which by then returns the instance stored just above instead
                // of loading a second one.
                dialogObjTweenPos.SetOnFinished(() =>
                {
                    bg.gameObject.SetActive(false);
                    bg.gameObject.SetActive(true);
                });
            }
            return _dialogObjTweenPos;
        }
    }

    /// <summary>
    /// 内容
    /// </summary>
    private UILabel content
    {
        get
        {
            if (null == _content)
            {
                _content = dialogObjTweenPos.transform.FindChild("Content").GetComponent<UILabel>();
            }
            return _content;
        }
    }

    /// <summary>
    /// 按钮
    /// </summary>
    private UIButton btn
    {
        get
        {
            if (null == _btn)
            {
                _btn = dialogObjTweenPos.transform.FindChild("Mask").GetComponent<UIButton>();
                // The button is shifted 160 units left once, when it is first found.
                // GetDialogPrefab subtracts the same 160 from the icon and text x positions, so
                // all three stay aligned.
                _btn.transform.localPosition -= new Vector3(160, 0);
            }
            return _btn;
        }
    }

    /// <summary>
    /// 背景
    /// </summary>
    private UISprite bg
    {
        get
        {
            if (null == _bg)
            {
                _bg = dialogObjTweenPos.transform.GetComponent<UISprite>();

                // Only on screens narrower than 0.6 width/height is the background width scaled
                // down. For example, 720x1280 gives a ratio of 0.5625, so the width becomes
                // (int)(720*0.5625/0.6) = 675. This runs only on first access, so later resolution
                // changes are not applied.
                float aspectRatio = (float)Screen.width / Screen.height;
                if (aspectRatio < 0.6f)
                {
                    _bg.width = (int)(Screen.width * aspectRatio / 0.6f);
                }
            }
            return _bg;
        }
    }

    /// <summary>
    /// 人物动画图片
    /// </summary>
    private UISprite roleIcon
    {
        get
        {
            if (null == _roleIcon)
            {
                _roleIcon = dialogObjTweenPos.transform.FindChild("RoleIcon").GetComponent<UISprite>();
            }
            return _roleIcon;
        }
    }
    #endregion

    #region 核心方法

    /// <summary>
    /// 创建对话框动画
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_curContent"></param>
    /// <param name="_callBackObj"></param>
    /// <param name="_shouldOneByOne"></param>
    /// <returns></returns>
    public GameObject GetDialogPrefab<T>(Content _curContent, T _callBackObj, bool _shouldOneByOne = true) where T : MonoBehaviour, IInvokeAction
    {
        // The DialogConfig list must hold a row for every role and side pair that the callers use.
        DialogConfig config = dialogConfigLst[computeIndex(_curContent)];

        ExMethod.SetSpriteDynamic(roleIcon, config.AtlasType, config.SpriteName, true);
        roleIcon.transform.localPosition = new Vector3(config.PosX - 160, config.PosY, 0);
        roleIcon.transform.localEulerAngles = new Vector3(0, config.RotateY, 0);

        content.transform.localPosition = new Vector3(config.ContentPosX - 160, config.ContentPosY, 0);

        // The box is reparented under this manager with unit scale. The tween is then reset and
        // replayed from y 52 to the content's PosY minus 20, so every call restarts the slide.
        dialogObjTweenPos.transform.parent = this.transform;
        dialogObjTweenPos.transform.localScale = Vector3.one;
        dialogObjTweenPos.from = new Vector3(0, 52, 0);
        dialogObjTweenPos.to = new Vector3(0, _curContent.PosY - 20);
        dialogObjTweenPos.animationCurve = animCurveTemplate;
        dialogObjTweenPos.ResetToBeginning();
        dialogObjTweenPos.PlayForward();
        // Passes the text, the label and the one-by-one flag to UIDialogShow. Invoke_NextAction in
        // TutorialDialogBase later checks UIDialogShow's ShowOver to tell finished text from text
        // still being shown.
        UIDialogShow.m_pIns.SetStr(_curContent.TalkStr, content, _shouldOneByOne);

        // One EventDelegate is kept and only its target is swapped. It is added to the button only
        // while onClick is empty, so clicks reach the latest caller's Invoke_NextAction without
        // stacking handlers. The method name is fixed, so _callBackObj needs a method with that
        // name, as TutorialDialogBase has.
        if (null == curDelegate)
        {
            curDelegate = new EventDelegate(_callBackObj, "Invoke_NextAction");
        }
        else
        {
            curDelegate.target = _callBackObj;
        }
        if (0 == btn.onClick.Count)
        {
            btn.onClick.Add(curDelegate);
        }

        // Every call returns this same object, and destroyDialog in TutorialDialogBase deactivates
        // it. Switching it off and on here shows it again and restarts its enable-time behaviour.
        dialogObjTweenPos.gameObject.SetActive(false);
        dialogObjTweenPos.gameObject.SetActive(true);

        return dialogObjTweenPos.gameObject;
    }

    /// <summary>
    /// UI手指触碰动画
    /// </summary>
    /// <param name="_pos"></param>
    /// <param name="_animName"></param>
    /// <param name="_callback"></param>
    public void ForceClick(Vector3 _pos, string _animName, System.Action _callback = null)
    {
        // The position is local to the finger's current parent. That parent may still be the
        // transform set by the Transform overload, until ResetForceClick moves the finger back
        // under this manager.
        forceClickAnim.gameObject.SetActive(true);
        forceClickAnim.transform.localPosition = _pos;
        forceClickAnim.transform.localScale = Vector3.one;
        forceClickAnim.Play(_animName);

        if (null != OnFingerAnimShowEvent)
        {
            OnFingerAnimShowEvent(true);
        }

        if (null != _callback)
        {
            // The callback is scheduled through InvokeManager for one play of the clip: clip
            // length divided by speed. For example, a 2-second clip at speed 2 calls back after 1
            // second.
            float length = forceClickAnim[_animName].clip.length / forceClickAnim[_animName].speed;
            Singleton<InvokeManager>.Instance.Invoke(length, _callback);
        }
    }

    /// <summary>
    /// 复位手指触碰动画
    /// </summary>
    public void ResetForceClick()
    {
        // Reparents first so that the off-screen x of 2000 is local to this manager. The object
        // stays active, so IsFingerAnimShow turns false only because Stop ends the playback.
        forceClickAnim.transform.parent = this.transform;
        forceClickAnim.transform.localPosition = new Vector3(2000, 0, 0);
        forceClickAnim.transform.localScale = Vector3.one;
        forceClickAnim.Stop();

        if (null != OnFingerAnimShowEvent)
        {
            OnFingerAnimShowEvent(false);
        }
    }

    /// <summary>
    /// 父节点模型上方专用手指点击动画
    /// </summary>
    /// <param name="_trans"></param>
    /// <param name="_animName"></param>
    /// <param name="_deltaPos"></param>
    public void ForceClick(Transform _trans, string _animName, Vector3 _deltaPos)
    {
        // Parents the finger to _trans so it follows that transform at offset _deltaPos until
        // ResetForceClick. This overload takes no callback.
        forceClickAnim.gameObject.SetActive(true);
        forceClickAnim.transform.parent = _trans;
        forceClickAnim.transform.localPosition = _deltaPos;
        forceClickAnim.transform.localScale = Vector3.one;
        forceClickAnim.Play(_animName);

        if (null != OnFingerAnimShowEvent)
        {
            OnFingerAnimShowEvent(true);
        }
    }

    /// <summary>
    /// 指向箭头动画
    /// </summary>
    /// <param name="_pos"></param>
    /// <param name="_angles"></param>
    /// <param name="_animName"></param>
    public void ArrowTip(Vector3 _pos, Vector3 _angles, string _animName)
    {
        // Unlike the finger, the arrow is never reparented and raises no event.
        arrowTipAnim.gameObject.SetActive(true);
        arrowTipAnim.transform.localPosition = _pos;
        arrowTipAnim.transform.localEulerAngles = _angles;
        arrowTipAnim.Play(_animName);
    }

    /// <summary>
    /// 复位指向箭头动画
    /// </summary>
    public void ResetArrowTip()
    {
        // Hides the arrow by moving it to x 2000 and stopping it; the object stays active.
        arrowTipAnim.transform.localPosition = new Vector3(2000, 0, 0);
        arrowTipAnim.Stop();
    }
    #endregion

    /// <summary>
    /// 手指触碰动画是否播放中
    /// </summary>
    public bool IsFingerAnimShow
    {
        // True only while the finger object is active and its Animation is playing.
        get { return forceClickAnim.gameObject.activeSelf && forceClickAnim.isPlaying; }
    }
}
