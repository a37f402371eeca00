using UnityEngine;

/// <summary>
/// The prize exchange: the season's prizes (EntityDetailInfoManager, asked of the server on
/// opening), each with its stock and the chips it needs against the player's, exchanged by the
/// server one at a time. The chips are the lanterns the collection keeps.
/// </summary>
public class EntityShopPanelLogic : BaseWin
{
    public UILabel ChipNumTxt;
    // The season's dates and the time left to its end, or to the next season's start within 7 days.
    public UILabel DateTxt;
    public UILabel TimeLeftTxt;
    /// <summary>
    /// A row for each prize of the season, in the server's order (a season has three).
    /// </summary>
    public UILabel[] PrizeTxts;

    private bool bInExchange = false;

    void OnEnable()
    {
        refresh();
        Singleton<ServerLogic>.Instance.GetEntityLst(_reply => refresh(), _err => PopPackageLogic.m_pIns.ShowRequestFailTip());
    }

    void Update()
    {
        EntityInfoManager _season = Singleton<EntityInfoManager>.Instance;
        DateTxt.SetText(_season.GetEntityDateDesc());
        TimeLeftTxt.SetText(_season.GetEntityTimeLeftStr(ActivityLogic.m_pIns.CurServerTime));
    }

    static int chipNum
    {
        get { return GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount; }
    }

    private void refresh()
    {
        ChipNumTxt.SetText(chipNum);
        EntityDetailInfoManager _entities = Singleton<EntityDetailInfoManager>.Instance;
        for (int i = 0; i < PrizeTxts.Length; i++)
        {
            EntityDetailData _prize = _entities.GetEntityInfo(i);
            PrizeTxts[i].gameObject.SetActive(_prize != null);
            if (_prize == null) continue;
            EntityData _data = _prize.CurEntityData;
            PrizeTxts[i].SetText(_data.EntityType.GetDesc() + " 剩余" + _data.LeftCount + "/" + _data.ConfigCount + " 需要" + _data.ExchangeNeedCount
                + (_entities.EntityExchangeStateArr[i] ? " 已兑换" : string.Empty));
        }
    }

    /// <summary>
    /// The exchange button of row _index: refused with a tip when the stock is out or the chips are
    /// short; on the server's success the chips are taken and the row shows it exchanged.
    /// </summary>
    public void Invoke_Exchange(int _index)
    {
        EntityDetailData _prize = Singleton<EntityDetailInfoManager>.Instance.GetEntityInfo(_index);
        if (bInExchange || _prize == null || Singleton<EntityDetailInfoManager>.Instance.EntityExchangeStateArr[_index])
        {
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        int _need = _prize.CurEntityData.ExchangeNeedCount;
        if (_prize.CurEntityData.LeftCount <= 0)
        {
            PopPackageLogic.m_pIns.CommonTipObj.Show(true, "奖品已兑完，请期待下一期！");
            return;
        }
        if (chipNum < _need)
        {
            PopPackageLogic.m_pIns.CommonTipObj.Show(true, "灯笼不足，还差" + (_need - chipNum) + "个才能兑换！");
            return;
        }
        bInExchange = true;
        Singleton<ServerLogic>.Instance.ExchangeEntity(_prize.CurEntityData.Index, _reply =>
        {
            bInExchange = false;
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, _need);
            Singleton<EntityDetailInfoManager>.Instance.SetExchangeState(_index, true);
            refresh();
        }, _err =>
        {
            bInExchange = false;
            PopPackageLogic.m_pIns.ShowRequestFailTip();
        });
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
