/// <summary>
/// Looks up a hero's Hero component on its menu model (CharacterManager, index = hero type - 1).
/// </summary>
public class HeroManager
{
    private static HeroManager instance;
    public static HeroManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HeroManager();
            }
            return instance;
        }
    }

    private HeroManager()
    {
    }

    public Hero GetHeroInfo(int _roleType)
    {
        return CharacterManager.m_pIns[_roleType - 1].GetComponent<Hero>();
    }
}
