/// <summary>
/// A kind of collected item (hero chips, lanterns) and how many the player has of it.
/// </summary>
public class CollectionItem
{
    public StudyItemType ItemType { get; private set; }
    public int ItemCount { get; set; }

    public CollectionItem(StudyItemType _itemType, int _itemCount)
    {
        ItemType = _itemType;
        ItemCount = _itemCount;
    }
}
