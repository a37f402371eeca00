using UnityEngine;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// Scene script holding the lucky clover's level for the lottery.
    /// </summary>
    public class LotteryManager : MonoBehaviour
    {
        public static LotteryManager m_pIns = null;

        public LotteryRunningData LRunningData { get; private set; }

        void Awake()
        {
            m_pIns = this;
            LRunningData = new LotteryRunningData();
        }
    }
}
