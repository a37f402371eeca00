/// <summary>
/// 玩家客户端临时数据
/// </summary>
public class GamePlayerPrefsData
{
    #region 接口属性
    /// <summary>
    /// 当天答题机会
    /// </summary>
    private int todayAnswerChance = 0;
    /// <summary>
    /// 每次战斗前答题机会
    /// </summary>
    private int preWarAnswerChance = 0;
    /// <summary>
    /// 复活答题机会
    /// </summary>
    private int reviveAnswerChance = 0;
    /// <summary>
    /// 当天第一次进入无尽排位赛，记录index, 0,1 1两种值
    /// </summary>
    private int todayFirstEntryPKRoom1 = 0;
    /// <summary>
    /// 获取一咔包月的标识,减少打开网页,0-没有获取,1-已经获取   
    /// </summary>
    private int haveGetTodayMonthPackage =0;
    #endregion

    #region 自定义属性
    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool m_bIsInit = true;
    #endregion
    #region 构造方法
    /// <summary>
    /// Private, so only Instance creates the object. Each counter is read with default 0 while
    /// m_bIsInit is still true, so the setters do not write the values they just read back to
    /// storage. Clearing the flag last lets every later set be saved.
    /// </summary>
    GamePlayerPrefsData()
    {
        TodayAnswerChance = LocalInfoLogic.m_pIns.GetInt("TodayAnswerChance", 0);
        PreWarAnswerChance = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance", 0);
        ReviveAnswerChance = LocalInfoLogic.m_pIns.GetInt("ReviveAnswerChance", 0);
        TodayFirstEntryPKRoom1 = LocalInfoLogic.m_pIns.GetInt("TodayFirstEntryPKRoom1", 0);
        HaveGetTodayMonthPackage = LocalInfoLogic.m_pIns.GetInt("haveGetTodayMonthPackage", 0);
        m_bIsInit = false;
    }
    #endregion
    #region 单例模式
    private static readonly object lockHelper = new object();
    private static GamePlayerPrefsData instace = null;
    /// <summary>
    /// Double-checked creation under lockHelper builds at most one instance even if several threads
    /// ask at once. The setter is empty, so assigning Instance has no effect.
    /// </summary>
    public static GamePlayerPrefsData Instance
    {
        get
        {
            if (instace == null)
            {
                lock (lockHelper)
                {
                    if (instace == null)
                        instace = new GamePlayerPrefsData();
                }

            }

            return instace;
        }
        private set { }
    }
    #endregion 
    #region 属性方法
    public int TodayAnswerChance
    {
        get { return todayAnswerChance; }
        // Each setter in this class stores the value in memory and, once construction is over,
        // writes it under its own key through LocalInfoLogic.
        private set
        {
            todayAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("TodayAnswerChance", todayAnswerChance);
            }
        }
    }

    /// <summary>
    /// 设置当天答题机会
    /// </summary>
    /// <param name="_value"></param>
    public void SetTodayAnswerChanceValue(int _value)
    {
        TodayAnswerChance = _value;
    }

    public int PreWarAnswerChance
    {
        get { return preWarAnswerChance; }
        private set
        {
            preWarAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("PreWarAnswerChance", preWarAnswerChance);
            }
        }
    }

    /// <summary>
    /// 设置战斗之前答题机会
    /// </summary>
    /// <param name="_value"></param>
    public void SetPreWarAnswerChanceValue(int _value)
    {
        PreWarAnswerChance = _value;
    }

    public int ReviveAnswerChance
    {
        get { return reviveAnswerChance; }
        private set
        {
            reviveAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("ReviveAnswerChance", reviveAnswerChance);
            }
        }
    }

    /// <summary>
    /// 设置复活答题机会
    /// </summary>
    /// <param name="_value"></param>
    public void SetReviveAnswerChanceValue(int _value)
    {
        ReviveAnswerChance = _value;
    }

    public int TodayFirstEntryPKRoom1
    {
        get { return todayFirstEntryPKRoom1; }
        private set
        {
            todayFirstEntryPKRoom1 = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("TodayFirstEntryPKRoom1", todayFirstEntryPKRoom1);
            }
        }
    }

    public void SetTodayFirstEntryPKRoom1Value(int _value)
    {
        TodayFirstEntryPKRoom1 = _value;
    }
    /// <summary>
    /// 获取一咔包月的标识,减少打开网页,0-没有获取,1-已经获取   
    /// </summary>
    public int HaveGetTodayMonthPackage
    {
        get { return haveGetTodayMonthPackage; }
        private set
        {
            haveGetTodayMonthPackage = value;
            if (!m_bIsInit)
            {
                // The key starts with a lowercase letter, matching the read in the constructor;
                // the other keys match their property names.
                LocalInfoLogic.m_pIns.SetInt("haveGetTodayMonthPackage", haveGetTodayMonthPackage);
            }
        }
    }

    public void SethaveGetTodayMonthPackageValue(int _value)
    {
        HaveGetTodayMonthPackage = _value;
    }
    #endregion

    #region 成员方法
    /// <summary>
    /// 刷新游戏数据
    /// </summary>
    public void RefreshGameData()
    {
        // Resets the daily values to 10 answer chances, plus the FreeDailyAnswer skill value if
        // the role has that skill. For example, a skill value of 5 gives 15, and the int cast
        // drops any fraction. Each assignment below is saved by its setter. TodayShareAwardGet is
        // cleared directly in storage.
        TodayAnswerChance = 10;
        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.FreeDailyAnswer))
        {
            TodayAnswerChance += (int)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.FreeDailyAnswer).SkillEV;
            UnityEngine.Debug.LogError("TodayAnswerChance=" + TodayAnswerChance);
        }

        PreWarAnswerChance = 3;
        ReviveAnswerChance = 1;
        TodayFirstEntryPKRoom1 = 1;
        HaveGetTodayMonthPackage = 0;
        LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 0);
    }

    /// <summary>
    /// 每天获取每日问答次数
    /// </summary>
    public void SamedayAddFreeDailyAnswer()
    {
        // Adds the skill bonus only while the stored getFreeDailyAnswer flag is 0, then sets the
        // flag to 1 so repeat calls add nothing. RefreshGameData checks IsContainSkillType before
        // reading the skill; this method does not.
        if (LocalInfoLogic.m_pIns.GetInt("getFreeDailyAnswer", 0) == 0)
        {
            TodayAnswerChance += (int)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.FreeDailyAnswer).SkillEV;
            LocalInfoLogic.m_pIns.SetInt("getFreeDailyAnswer", 1);
        }
    }
    #endregion
}
