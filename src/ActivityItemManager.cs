/// <summary>
/// The activity center's list (activity_list of the activity center reply).
/// </summary>
public class ActivityItemManager : ItemManager<Item>
{
    private ActivityItemManager() { }
}
