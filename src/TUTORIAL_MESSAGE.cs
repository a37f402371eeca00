/// <summary>
/// Events the run sends to the tutorial.
/// </summary>
public enum TUTORIAL_MESSAGE
{
    HERO_DIE,
    // A level run waits for the tutorial to start it (its camera does not start by itself).
    LEVEL_START,
    // A level's goal was reached.
    LEVEL_FINISH,
    // A chest monster comes onto the road, is shot down, or escapes.
    MONSTER_APPEAR,
    MONSTER_DEAD,
    MONSTER_ESCAPE,
    // The player tapped the run's screen (paused or not).
    TAP,
}
