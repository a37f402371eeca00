/// <summary>
/// The magic box's (百宝箱, the ICPBoxFever item) level, kept in storage; each level adds a draw a
/// day before the run.
/// </summary>
public class MagicBoxRunningData
{
    public int Level { get; private set; }

    public MagicBoxRunningData()
    {
        Level = LocalInfoLogic.m_pIns.GetInt("MagicBoxLevel", 0);
    }

    public int DrawCountPerDay
    {
        get { return Level + 1; }
    }

    public void Upgrade()
    {
        Level++;
        LocalInfoLogic.m_pIns.SetInt("MagicBoxLevel", Level);
    }
}
