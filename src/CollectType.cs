/*
 * Event kinds for analytics: mode starts, item upgrades, question answers and timing, sharing, and
 * clothing and suit unlocks.
 */
namespace MyNamespace
{
    /// <summary>
    /// The analytics events CollectManager.CommonEvent reports.
    /// </summary>
    public enum CollectType
    {
        EndlessStart,
        ChampionshipStart,
        ItemUpgrade,
        QuestionDone,
        QuestionWrong,
        QuestionTime,
        ShareSuccess,
        BuyNewClotheEvent,
        SuitUnlockSuccess,
        SuitIceUnlockSuccess,
    }
}
