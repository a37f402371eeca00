/// <summary>
/// Progress through the tutorial levels (numbered after the level), then FINISH.
/// </summary>
public enum TUTORIAL_STAGE
{
    LV_1 = 1,
    LV_2 = 2,
    LV_5 = 5,
    FINISH = 6,
}
