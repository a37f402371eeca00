// Stands in for the store SDK's purchase manager (PGIAPManager). There is no store here: every
// purchase answers unpaid, through the failure callback with the PayItem of the asked index. Only
// a test's own code can make it answer paid, by setting AnswerPaidForTest; nothing in the game,
// the start or any setting sets it.
using System;
using System.Collections.Generic;

public class PGIAPManager
{
    public static readonly PGIAPManager sharedInstance = new PGIAPManager();

    /// <summary>
    /// Set only by tests: purchases then answer paid (the success callback).
    /// </summary>
    public static bool AnswerPaidForTest = false;

    /// <summary>
    /// The carrier SDK behind the store; the game casts it to PayThreeNet.
    /// </summary>
    public object payInfo = new PayThreeNet();

    /// <summary>
    /// The item numbers asked for, in order.
    /// </summary>
    public readonly List<int> RequestedItems = new List<int>();

    public void BuyItemTrigger(int _index, Action<PayItem> _success, Action<PayItem> _fail)
    {
        RequestedItems.Add(_index);
        PayItem _item = new PayItem(_index);
        if (AnswerPaidForTest)
        {
            Console.WriteLine("[Billing] purchase " + _index + ": paid (test)");
            _success(_item);
        }
        else
        {
            Console.WriteLine("[Billing] purchase " + _index + ": unpaid (no store here)");
            _fail(_item);
        }
    }
}
