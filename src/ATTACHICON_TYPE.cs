/// <summary>
/// The view a reward icon is drawn in; each picks one size of MailAwardIconTools.IconStruct.
/// </summary>
public enum ATTACHICON_TYPE
{
    MAIN,
    ALONE,
    ATTACH,
    PK_SLOT,
    PK_AWARD,
    RANK_ALONE,
    RANK_DETAIL,
}
