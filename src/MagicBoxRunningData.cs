/// <summary>
/// The magic box's (百宝箱, the ICPBoxFever item) level, kept in storage; each level adds an item
/// to the draw of a right pre-run answer.
/// </summary>
public class MagicBoxRunningData
{
    public int Level { get; private set; }

    public MagicBoxRunningData()
    {
        Level = LocalInfoLogic.m_pIns.GetInt("MagicBoxLevel", 0);
    }

    public int DrawCount
    {
        get { return Level + 1; }
    }

    public void Upgrade()
    {
        Level++;
        LocalInfoLogic.m_pIns.SetInt("MagicBoxLevel", Level);
    }
}
