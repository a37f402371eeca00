/// <summary>
/// The funny-rank panel's list: rows as in the championship's list, kept apart from it
/// (RankViewManager.m_pIns stays the championship's).
/// </summary>
public class FunnyRankViewManager : RankViewManager
{
    public static new FunnyRankViewManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }
}
