/// <summary>
/// A row of CSV/LanternShop: one exchange in the lantern shop. LanternNum lanterns buy up to three
/// contents. For an outfit (IsCloth) GiftContent1 is the outfit's ChipType; for a gift the slots
/// hold a reward and its count, and an empty slot is None / WHEEL_CONTI_NATION. A BuyOnce gift
/// can be exchanged once (stored as "Gifts" + Index).
/// </summary>
public class LanternShop
{
    public int Index;
    public string GiftName;
    public string IconName;
    public int LanternNum;
    public bool IsCloth;
    public bool BuyOnce;
    public ChipType GiftContent1;
    public int ContentNum1;
    public StudyItemType GiftContent2;
    public int ContentNum2;
    public StudyItemType GiftContent3;
    public int ContentNum3;
}
