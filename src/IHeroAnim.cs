/// <summary>
/// The animation names of a hero model, which depend on the suit it wears.
/// </summary>
public interface IHeroAnim
{
    string GetAppearAnim();
    string GetJokeAnim(bool _inLevel = false);
    string GetIdleAnim();
    string GetAttackAnim();
    void OnClothChangedPlayJoke();
}
