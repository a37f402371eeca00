/*
 * Drives the VIP panel. Each enable refills it from VipRunningData's current level: the logo,
 * three award numbers, one of two tips, the per-level effect and award objects, and the buy
 * button. It then passes the gift, guide and tutorial state to the VipStrategyView on the same
 * object. Disabling clears the panel flag and runs, once, any close callback stored by OnEnter.
 * Both buy entry points stop at the top level and otherwise defer to PopPackageLogic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VipSystemPanelLogic : BaseWin
{
    /// <summary>
    /// Maps levels 0 to 3 to logo sprite names, with levels 2 and 3 sharing one sprite. A level
    /// with no key makes the lookup in OnEnter throw.
    /// </summary>
    IDictionary<int, string> ViplevelTagMap = new Dictionary<int, string>()
    {
        { 0, "Icon_Gold Vip" },
        { 1, "Icon_Platinum Vip" },
        { 2, "Icon_Diamonds Vip" },
        { 3, "Icon_Diamonds Vip" },
    };

    public UISprite ViplevelLogoSprite;
    public UILabel[] VipEverydayGetNums;
    public GameObject[] VIpEffect_Objs;
    public GameObject[] VIpAward_Objs;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static VipSystemPanelLogic m_pIns = null;
    public UILabel BtnDec_Text, BtnText, BuyItemNameText;
	public UISprite BtnBg;
    /// <summary>
    /// True while the panel is enabled. Invoke_InVipInfoPannelBuy also sets it, and
    /// Invoke_CloseVipinfoPanel clears it.
    /// </summary>
    public bool m_bIsVipInfoPanel = false;
    public GameObject GoldVipTipObj, NomalTipObj;

    System.Action callbackWhenClose; //面板关闭时的回调

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
	}

    /// <summary>
    /// OnEnable calls this with no argument. A callback passed before the object is enabled is
    /// therefore overwritten with null, and only one passed while the panel is already active
    /// survives until OnDisable.
    /// </summary>
    public void OnEnter(System.Action _callback = null)
    {
        callbackWhenClose = _callback;
        GoldVipTipObj.SetActive(false);
        NomalTipObj.SetActive(false);
        int curVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;

        ViplevelLogoSprite.spriteName = ViplevelTagMap[curVipLevel];
        // Level 0 shows a fixed 1 for each award. Higher levels show the next level's counts, or
        // the current level's at the top. All three chip types must appear in that level's item
        // rows, or the indexer throws.
        if (curVipLevel == 0)
        {
            VipEverydayGetNums[0].SetText(1);
            VipEverydayGetNums[1].SetText(1);
            VipEverydayGetNums[2].SetText(1);
        }
        else
        {
            IDictionary<ChipType, int> vipAwardMap = Singleton<VipManager>.Instance.GetVipAward(Singleton<VipRunningData>.Instance.GetVipInfo(1));
            VipEverydayGetNums[0].SetText(vipAwardMap[ChipType.IBPlane]);
            VipEverydayGetNums[1].SetText(vipAwardMap[ChipType.IBMoreHP]);
            VipEverydayGetNums[2].SetText(vipAwardMap[ChipType.IBDash]);
        }

        if (curVipLevel == 0)
        {
            // The gold VIP tip shows only while the panda's fourth cloth is still locked.
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(HeroType.Panada, CLOTH_INDEX_TYPE.FOURTH))
            {
                GoldVipTipObj.SetActive(true);
            }
            else
            {
                NomalTipObj.SetActive(true);
            }
        }
        else
        {
            NomalTipObj.SetActive(true);
        }


        // Hides every effect and award object, then shows only the one at index curVipLevel, so
        // both arrays need at least curVipLevel+1 entries.
        for(int i = 0;i < VIpEffect_Objs.Length;i++)
        {
	        VIpEffect_Objs[i].SetActive(false);
        }
        VIpEffect_Objs[curVipLevel].SetActive(true);

        for(int i = 0;i < VIpAward_Objs.Length;i++)
        {
	        VIpAward_Objs[i].SetActive(false);
        }
        VIpAward_Objs[curVipLevel].SetActive(true);

        initBtnAndTip(curVipLevel);

        // Runs after the rest of the panel is filled. It passes the VIP gift type, the
        // finger-guide flag, false, the VipRunningData instance and the tutorial flag.
        curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurVIPGiftType,
            Singleton<RoleGiftManager>.Instance.EnableVIPFingerGuid, false,
            Singleton<VipRunningData>.Instance, Singleton<TutorialControl>.Instance.IsTutorialEnable);
    }

    void OnEnable()
    {
        OnEnter();
        m_bIsVipInfoPanel = true;
    }

    void OnDisable()
    {
        m_bIsVipInfoPanel = false;

        // Cleared after the call, so each stored callback runs at most once.
        if (callbackWhenClose != null)
        {
            callbackWhenClose();//执行回调函数
            callbackWhenClose = null;
        }
    }

    /// <summary>
    /// Levels 0, 1 and 2 each set the same fixed BtnDec_Text plus a tier name; any higher level
    /// hides both labels and the button background. BtnDec_Text's size and position are set for
    /// every level: 30 at (115,10) when EnableMM is set, otherwise 18 at (82,9).
    /// </summary>
    private void initBtnAndTip(int _vipLevel)
    {
        if (_vipLevel == 0)
        {
            BtnDec_Text.SetText("仅需8元");
            BuyItemNameText.SetText("黄金VIP");
        }
        else if (_vipLevel == 1)
        {
            BtnDec_Text.SetText("仅需8元");
            BuyItemNameText.SetText("白金VIP");
        }
        else if (_vipLevel == 2)
        {
            BtnDec_Text.SetText("仅需8元");
            BuyItemNameText.SetText("钻石VIP");
        }
        else
        {
            BtnDec_Text.gameObject.SetActive(false);
            BuyItemNameText.gameObject.SetActive(false);
            BtnBg.enabled = false;
        }
        BtnDec_Text.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 18;
        BtnDec_Text.transform.localPosition = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(115, 10) : new Vector3(82, 9);
    }

    /// <summary>
    /// Does nothing at the top level; otherwise calls PopPackageLogic's Invoke_ButtomVipTipBuy with
    /// null.
    /// </summary>
    public void Invoke_Buy()
    {
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy(null);
    }

    /// <summary>
    /// Same as Invoke_Buy, but first sets m_bIsVipInfoPanel.
    /// </summary>
    public void Invoke_InVipInfoPannelBuy() 
    {
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        m_bIsVipInfoPanel = true;
        PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy(null);
    }

    /// <summary>
    /// Brings the previous panel back through UILogic, clears the flag and plays the button sound.
    /// </summary>
    public void Invoke_CloseVipinfoPanel()
    {
        UILogic.m_pIns.BringLastPanelIn();
        m_bIsVipInfoPanel = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    VipStrategyView _curStrategyView;
    /// <summary>
    /// Fetched from this GameObject on first use and cached. While the component is absent, the
    /// lookup repeats and yields null.
    /// </summary>
    protected VipStrategyView curStrategyView
    {
        get
        {
            if (null == _curStrategyView)
            {
                _curStrategyView = this.GetComponent<VipStrategyView>();
            }
            return _curStrategyView;
        }
    }
}
