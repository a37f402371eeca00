namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// A row of CSV/ItemConfig: one level of a power-up item, with its description, its prices and
    /// what it does at that level. Level 0 is the item before any upgrade.
    /// </summary>
    public class ItemInfoAdvance : ItemInfo
    {
        public int Level;
        public string ItemDesc;
        // Price of one item, bought in the shop or before a run.
        public int PurchaseGem;
        public int PurchaseGold;
        // Price of the upgrade that reaches this level.
        public int UpgradeGem;
        public int UpgradeGold;
        // The most items of this type the player can keep.
        public int MaxCount;
        // Cooldown in seconds after a use in level mode, and in rank mode.
        public float CD;
        public float CD4Rank;
        // How long the effect lasts, in seconds or in the item's own units (hits, coins, ...).
        public float EffectValue;
    }
}
