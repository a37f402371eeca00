/// <summary>
/// The effects EffectFactory creates.
/// </summary>
public enum EFFECT_TYPE
{
    EFFECT_CRASHOBSTACLE,
    EFFECT_HIT_OBSTACLE,
    EFFECT_POWERUP,
    EFFECT_REVIVE,
}
