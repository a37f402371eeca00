// Stands in for the store SDK's PayItem: the item of a purchase answer, given back to the game's
// success or failure callback.
public class PayItem
{
    /// <summary>
    /// The item number the game asked to buy (its PayType).
    /// </summary>
    public int index;

    public PayItem(int _index)
    {
        index = _index;
    }
}
