namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The upgradable properties of a hero, as ints.
    /// </summary>
    public class RolePropertyType
    {
        public const int HP = 1;
    }
}
