using LitJson;

/// <summary>
/// The award for a range of placings (award_info of a rank reply).
/// </summary>
public class RankAwardItem : Item
{
    public int MinRank;
    public int MaxRank;
    public ChipType AwardType;
    public int AwardCount;

    public override void Init(JsonData _json)
    {
        ID = MinRank = int.Parse(_json["rank_min"].ToString());
        MaxRank = int.Parse(_json["rank_max"].ToString());
        AwardType = _json["award_type"].ToString().Convert2EnumType<ChipType>();
        AwardCount = int.Parse(_json["award_count"].ToString());
    }
}
