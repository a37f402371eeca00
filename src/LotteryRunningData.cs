namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The lucky clover's (四叶幸运草, the ICPLottery item) level, kept in storage.
    /// </summary>
    public class LotteryRunningData
    {
        public int Level { get; private set; }

        public LotteryRunningData()
        {
            Level = LocalInfoLogic.m_pIns.GetInt("LotteryLevel", 0);
        }

        public void Upgrade()
        {
            Level++;
            LocalInfoLogic.m_pIns.SetInt("LotteryLevel", Level);
        }
    }
}
