/// <summary>
/// The tags the run's objects carry, in one place. CarStr and FlowerCarStr are prefixes: a car is
/// tagged "Car", "Car_1", ...
/// </summary>
public class CommonStr
{
    public static readonly CommonStr Instance = new CommonStr();

    CommonStr()
    {
    }

    // The hero and the PK rival.
    public string PlayerStr = "Player";
    public string RivalStr = "Rival";
    // The boss: touching it kills, a weapon hurts it.
    public string DeathStr = "Death";
    // The chest monster.
    public string Monster = "Monster";
    // What the boss throws; it can be shot down.
    public string BossWeaponStr = "BossWeapon";

    // Trick pads on the road.
    public string BounceTrickStr = "BounceTrick";
    public string AccelerateTrickStr = "AccelerateTrick";
    public string DecelerateTrickStr = "DecelerateTrick";

    public string CarStr = "Car";
    public string FlowerCarStr = "FlowerCar";

    // Road pieces, plain obstacles and coins as SceneBuilder lays them.
    public string RoadStr = "Road";
    public string ObstacleStr = "Obstacle";
    public string CoinStr = "Coin";
}
