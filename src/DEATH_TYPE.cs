/// <summary>
/// How the hero died in a run: ran into an obstacle or a car, lost its last HP (to what the boss
/// throws), or touched the boss.
/// </summary>
public enum DEATH_TYPE
{
    OBSTACLE,
    CAR,
    HP_EMPTY,
    BOSS,
}
