/// <summary>
/// A row of CSV/ChestMonster: a monster carrying a chest. FightMode 1 monsters appear in every
/// mode, others only in the levels that list them; HP is the hits it takes, Coin what it drops.
/// </summary>
public class ChestMonsterInfo
{
    public int Id;
    public int FightMode;
    public int HP;
    public int Coin;
}
