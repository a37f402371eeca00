/// <summary>
/// What the collection keeps and the lantern shop gives: hero chips and lanterns, numbered as the
/// same ChipType values. WHEEL_CONTI_NATION marks an empty gift slot.
/// </summary>
public enum StudyItemType
{
    WHEEL_CONTI_NATION = 0,
    LANTERN = 3,
    PanadaChip = 20,
    SugarChip = 21,
    XiaoMingChip = 22,
    MotherChip = 23,
    FatherChip = 24,
    MeiXianChip = 25,
}
