namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The power-up items, as ints (CurItemType of the shop rows, the ItemType column of CSV/ItemConfig).
    /// IB: begin-of-run items; ICP: items used or picked up during the run. The numbers of the items
    /// that are also rewards equal their ChipType numbers.
    /// </summary>
    public static class ItemType
    {
        public const int IBDash = 10;
        public const int IBPlane = 12;
        public const int ICPDash = 13;
        public const int ICPHealHP = 14;
        public const int ICPShield = 15;
        public const int ICPMagnet = 30;
        public const int ICPJump = 31;
        public const int ICPPlane = 32;
        public const int ICPBoxFever = 33;
        public const int ICPLottery = 34;

        /// <summary>
        /// The item's name in code, e.g. "ICPMagnet"; the number itself for one that is no item.
        /// </summary>
        public static string GetNameByType(int _type)
        {
            switch (_type)
            {
                case IBDash: return "IBDash";
                case IBPlane: return "IBPlane";
                case ICPDash: return "ICPDash";
                case ICPHealHP: return "ICPHealHP";
                case ICPShield: return "ICPShield";
                case ICPMagnet: return "ICPMagnet";
                case ICPJump: return "ICPJump";
                case ICPPlane: return "ICPPlane";
                case ICPBoxFever: return "ICPBoxFever";
                case ICPLottery: return "ICPLottery";
            }
            return _type.ToString();
        }
    }
}
