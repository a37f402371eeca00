/// <summary>
/// Events the run sends to the tutorial.
/// </summary>
public enum TUTORIAL_MESSAGE
{
    HERO_DIE,
}
