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
}
