namespace Resource2
{
    /// <summary>
    /// A row of CSV/ClothStarLevel: the level an outfit of a grade (ClothStart: B, A, S) needs
    /// for its upgrade.
    /// </summary>
    public class ClothStarLevel
    {
        public string ClothStart;
        public int UpdateLevel;
    }
}
