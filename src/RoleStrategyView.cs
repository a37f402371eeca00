/// <summary>
/// The offer parts of the new-role window; shown as every strategy view.
/// </summary>
public class RoleStrategyView : StrategyView
{
}
