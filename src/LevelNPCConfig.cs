/// <summary>
/// A row of CSV/LevelNPCConfig: the runner of an NPC level (its hero id, prefab
/// Prefabs/NPC/NPCId), how far ahead of the hero it starts and its speed in units per second.
/// </summary>
public class LevelNPCConfig
{
    public int LevelID;
    public int NPCId;
    public float StartDistance;
    public float Speed;
}
