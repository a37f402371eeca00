using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene script of the parent-child lottery slot: it spins through the awards of CSV/QZSlotAward
/// for ScrollTime seconds and stops on one drawn from the win awards when the child won, else
/// from the others, and grants it.
/// </summary>
public class QZSlotManager : MonoBehaviour
{
    /// <summary>
    /// A row of CSV/QZSlotAward.
    /// </summary>
    public class SlotAward
    {
        public int Index;
        public CURRENCY_TYPE AwardType;
        public int AwardNum;
        public int IsWinAward;
        public string IconName;
    }

    public static QZSlotManager m_pIns = null;

    public UISprite SlotIcon;
    public UILabel AwardTxt;
    public float ScrollTime = 2f;

    private IList<SlotAward> awardLst;
    private SlotAward resultAward;
    private bool scrolling;
    private float scrollTimer;
    private int showIndex;

    void Awake()
    {
        m_pIns = this;
        awardLst = CSVTools.LoadAndAnalyse<SlotAward>("CSV/QZSlotAward");
    }

    public void StartScroll(bool _childWin)
    {
        List<SlotAward> _pool = new List<SlotAward>();
        for (int i = 0; i < awardLst.Count; i++)
        {
            if ((awardLst[i].IsWinAward == 1) == _childWin)
            {
                _pool.Add(awardLst[i]);
            }
        }
        resultAward = _pool[Random.Range(0, _pool.Count)];
        scrollTimer = ScrollTime;
        scrolling = true;
        AwardTxt.SetText(string.Empty);
    }

    void Update()
    {
        if (!scrolling)
        {
            return;
        }
        scrollTimer -= Time.deltaTime;
        if (scrollTimer > 0)
        {
            // One award further every frame while spinning.
            showIndex = (showIndex + 1) % awardLst.Count;
            SlotIcon.spriteName = awardLst[showIndex].IconName;
            return;
        }
        scrolling = false;
        SlotIcon.spriteName = resultAward.IconName;
        AwardTxt.SetText("x" + resultAward.AwardNum);
        if (resultAward.AwardType == CURRENCY_TYPE.GEM)
        {
            GameRunningData.m_pIns.UpdateGem(resultAward.AwardNum);
        }
        else
        {
            GameRunningData.m_pIns.UpdateGold(resultAward.AwardNum);
        }
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// After the award the slot closes and the parent-child match ends at the main menu.
    /// </summary>
    public void Invoke_Close()
    {
        gameObject.SetActive(false);
        UILogic.m_pIns.ResetPanelHistory();
        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
