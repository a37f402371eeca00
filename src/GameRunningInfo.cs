using System.Collections.Generic;

/// <summary>
/// What the game knows while it runs: the server's share and MM billing switches, the gem-to-gold
/// exchange tiers, the first gem pack's bonus, and the totals of the current run.
/// </summary>
public class GameRunningInfo
{
    private GameRunningInfo()
    {
        is6RMBGemBought = LocalInfoLogic.m_pIns.GetBool("Is6RMBGemBought", false);
    }

    public static GameRunningInfo Instance
    {
        get { return Singleton<GameRunningInfo>.Instance; }
    }

    /// <summary>
    /// China Mobile MM billing is on (server ENABLE_MM): price labels take their MM layout.
    /// </summary>
    public bool EnableMM { get; set; }

    /// <summary>
    /// Sharing is allowed (server ENABLE_SHARE "1").
    /// </summary>
    public bool EnableShare { get; private set; }

    /// <summary>
    /// The code a share carries: the account's code.
    /// </summary>
    public string ShareCode
    {
        get { return UserAccount.Instance.IDCode; }
    }

    public void InitShareInfo(string _enableShare)
    {
        EnableShare = _enableShare == "1";
    }

    /// <summary>
    /// The run's results were submitted (once per run; a new run clears it).
    /// </summary>
    public bool IsScoreComputed { get; set; }

    /// <summary>
    /// The gem-to-gold exchange tiers (as PopPackageLogic.GetNeedGems picks them): index to the gems
    /// paid ([0]) and the gold got ([1]).
    /// </summary>
    public IDictionary<int, CurrencyTypeValuePair[]> GemsMap { get; private set; } = new Dictionary<int, CurrencyTypeValuePair[]>()
    {
        { 0, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 30), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 10000) } },
        { 1, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 60), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 25000) } },
        { 2, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 120), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 55000) } },
        { 3, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 200), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 98000) } },
    };

    private bool is6RMBGemBought;
    /// <summary>
    /// The first small gem pack was bought and its bonus outfit given; kept in storage.
    /// </summary>
    public bool Is6RMBGemBought
    {
        get { return is6RMBGemBought; }
        set
        {
            is6RMBGemBought = value;
            LocalInfoLogic.m_pIns.SetBool("Is6RMBGemBought", value);
        }
    }

    // The small gem pack (PayType.Item9) and the candy it gives.
    private const PayType pigGiftPayType = PayType.Item9;
    private const int pigGiftCandy = 20;

    /// <summary>
    /// The bonus outfit comes with this purchase: the small gem pack, while the bonus is not given.
    /// </summary>
    public bool ShouldPigGift(PayType _payType)
    {
        return !Is6RMBGemBought && _payType == pigGiftPayType;
    }

    /// <summary>
    /// The bonus is offered for a shortfall the small gem pack covers, while it is not given.
    /// </summary>
    public bool ShouldPigGift(int _need)
    {
        return !Is6RMBGemBought && _need > 0 && _need <= pigGiftCandy;
    }

    /// <summary>
    /// Tags of the road's obstacles (a weapon that hits one is spent).
    /// </summary>
    private readonly HashSet<string> obstacleTagSet = new HashSet<string>() { CommonStr.Instance.ObstacleStr };

    public bool Contains(string _tag)
    {
        return obstacleTagSet.Contains(_tag);
    }

    /// <summary>
    /// Dresses the two PK runners: the player's hero in the outfit worn, the rival in its own.
    /// </summary>
    public void InitPKClothIndex(HeroSuitManager _rival, HeroSuitManager _self)
    {
        _rival.ChangeSuit(_rival.CurClothIndexType, true, true);
        _self.ChangeSuit(Singleton<SuitManager>.Instance.NowDressSuit(_self.RoleType), false, true);
    }

    // The run's totals, for the parent-child goals.
    public int TotalCoin
    {
        get { return RoleRunLogic.m_pIns.CurStatisticsInfo.Gold; }
    }

    public int TotalMonster
    {
        get { return RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill; }
    }

    /// <summary>
    /// The distance run.
    /// </summary>
    public int TotalNumber
    {
        get { return RoleRunLogic.m_pIns.CurStatisticsInfo.Length; }
    }

    /// <summary>
    /// The pick-ups (lanterns, chips) collected in the run.
    /// </summary>
    public int TotalFruit
    {
        get
        {
            int sum = 0;
            foreach (CollectionItem item in GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.Values)
                sum += item.ItemCount;
            return sum;
        }
    }
}
