/// <summary>
/// A row of CSV/DialogConfig: where the dialogue panel puts a speaker's picture and the text. Rows
/// go two per speaker (Role 1 first): right side, then left side.
/// </summary>
public class DialogConfig
{
    public ATLAS_TYPE AtlasType;
    public string SpriteName;
    public int PosX;
    public float PosY;
    public float RotateY;
    public int ContentPosX;
    public float ContentPosY;
}
