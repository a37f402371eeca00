namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// A power-up item as the shop shows it: its type, name and icon.
    /// </summary>
    public class ItemInfo
    {
        public int ItemType;
        public string ItemName;
        public ATLAS_TYPE AtlasType;
        public string SpriteName;

        public ItemInfo()
        {
        }

        public ItemInfo(int _itemType, string _itemName, ATLAS_TYPE _atlasType, string _spriteName)
        {
            ItemType = _itemType;
            ItemName = _itemName;
            AtlasType = _atlasType;
            SpriteName = _spriteName;
        }
    }
}
