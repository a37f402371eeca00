using UnityEngine;

/// <summary>
/// On every hero model: its hero type, its wings (shown at the max level or in the full-level
/// preview) and the names of its voice lines, which follow the suit it wears.
/// </summary>
public class Hero : MonoBehaviour
{
    public int RoleType;

    public GameObject HeroWing;

    public void ShowHeroWing()
    {
        HeroWing.SetActive(true);
    }

    public void HideHeroWing()
    {
        HeroWing.SetActive(false);
    }

    /// <summary>
    /// The line said on appearing at the start of a run: the suit's appear animation name.
    /// </summary>
    public string GetAppearSoundName()
    {
        HeroSuitManager _suit = GetComponent<HeroSuitManager>();
        return _suit != null ? _suit.GetAppearAnim() : "Appear";
    }

    /// <summary>
    /// The line said when the hero is chosen to run: one of the suit's jokes.
    /// </summary>
    public string GetSelectedSoundName()
    {
        HeroSuitManager _suit = GetComponent<HeroSuitManager>();
        return _suit != null ? _suit.GetJokeAnim() : "Joke1";
    }
}
