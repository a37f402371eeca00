/// <summary>
/// A row of CSV/ClothPendentInfo: the names of the accessories (pendants) an outfit wears, up to
/// 18, empty cells for none.
/// </summary>
public class ClothPendentInfo
{
    public ChipType ClothType;
    public string PendentInfo1;
    public string PendentInfo2;
    public string PendentInfo3;
    public string PendentInfo4;
    public string PendentInfo5;
    public string PendentInfo6;
    public string PendentInfo7;
    public string PendentInfo8;
    public string PendentInfo9;
    public string PendentInfo10;
    public string PendentInfo11;
    public string PendentInfo12;
    public string PendentInfo13;
    public string PendentInfo14;
    public string PendentInfo15;
    public string PendentInfo16;
    public string PendentInfo17;
    public string PendentInfo18;
}
