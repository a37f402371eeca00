/// <summary>
/// Reuses the lantern shop rule view unchanged for the rank rules.
/// </summary>
public class RankRuleViewManager : LanterShopRuleView
{
}
