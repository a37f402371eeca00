using UnityEngine;

/// <summary>
/// Play statistics for the publisher's collection service; each report goes to the log.
/// </summary>
public class CollectManager
{
    private CollectManager() { }

    /// <summary>
    /// The player the reports are about: the account's UID (empty before registration).
    /// </summary>
    public string UserID { get; private set; }

    public void UserIdInit(string _uid)
    {
        UserID = _uid;
        Debug.Log("Collect UserIdInit:\t" + _uid);
    }

    private void record(string _event, params string[] _values)
    {
        Debug.Log("Collect " + _event + ":\t" + (_values == null ? string.Empty : string.Join("\t", _values)));
    }

    /// <summary>
    /// One of the named events (CollectType) with its values, if any.
    /// </summary>
    public void CommonEvent(CollectType _type, params string[] _values)
    {
        record(_type.ToString(), _values);
    }

    /// <summary>
    /// A numbered step of the player's progress, with its detail.
    /// </summary>
    public void OnSelfItem(string _id, string _value)
    {
        record("OnSelfItem", UserID, _id, _value);
    }

    /// <summary>
    /// As OnSelfItem, but each step is reported once per player (stored "CollectOnce&lt;id&gt;").
    /// </summary>
    public void OnSelfItemOnce(string _id, string _value)
    {
        if (LocalInfoLogic.m_pIns.GetBool("CollectOnce" + _id, false))
            return;
        LocalInfoLogic.m_pIns.SetBool("CollectOnce" + _id, true);
        OnSelfItem(_id, _value);
    }

    /// <summary>
    /// Currency spent: which currency, how much, on what, how many.
    /// </summary>
    public void OnUseItem(string _currency, string _amount, string _item, string _count)
    {
        record("OnUseItem", _currency, _amount, _item, _count);
    }

    public void GameLogin()
    {
        record("GameLogin", UserID);
    }

    public void EffectiveUser()
    {
        record("EffectiveUser", UserID);
    }

    public void ClickShareBtn()
    {
        record("ClickShareBtn");
    }

    public void QuestionClick()
    {
        record("QuestionClick");
    }

    /// <summary>
    /// The distance of the run that just ended.
    /// </summary>
    public void DistanceCollect()
    {
        record("DistanceCollect", RoleRunLogic.m_pIns.CurStatisticsInfo.Length.ToString());
    }

    public void ItemBuy(string _item)
    {
        record("ItemBuy", _item);
    }

    /// <summary>
    /// A begin-of-run item bought: its type, the gems paid, the count.
    /// </summary>
    public void ItemCollect(int _itemType, int _gem, int _count)
    {
        record("ItemCollect", _itemType.ToString(), _gem.ToString(), _count.ToString());
    }

    public void GoldExchange(string _gold)
    {
        record("GoldExchange", _gold);
    }

    public void BuyVipCollect()
    {
        record("BuyVip", Singleton<VipRunningData>.Instance.CurVipLevel.ToString());
    }

    /// <summary>
    /// A real-money purchase asked for, on every channel.
    /// </summary>
    public void PayItemCollectInfo(PayType _payType)
    {
        record("PayItem", _payType.ToString());
    }

    public void RoleBuySuccess(string _roleName)
    {
        record("RoleBuySuccess", _roleName);
    }

    public void RoleUnlockSuccess(string _roleName)
    {
        record("RoleUnlockSuccess", _roleName);
    }

    public void RoleChipBuySuccess(string _roleName, string _chipCount)
    {
        record("RoleChipBuySuccess", _roleName, _chipCount);
    }

    public void SuitBuySuccess(string _roleName, string _suitName)
    {
        record("SuitBuySuccess", _roleName, _suitName);
    }
}
