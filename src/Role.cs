/// <summary>
/// Who speaks a dialogue line; numbered as the heroes (HeroType), from 1. DialogManager takes a
/// DialogConfig row per speaker and side from it.
/// </summary>
public enum Role
{
    BHSon = 1,
    BHFather = 2,
    BHMother = 3,
    Sugar = 4,
    XiaoMing = 5,
    MeiXian = 6,
    IronFaceMan = 7,
    Panada = 8,
}
