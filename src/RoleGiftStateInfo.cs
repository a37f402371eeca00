/// <summary>
/// Holds one role gift's type, state and finger flag, built from values, strings or a JSON object
/// with 'giftid', 'state' and 'finger' keys. The gift id is parsed as an integer and cast, the
/// state is converted from its text by Convert2EnumType, and the finger flag is true only for the
/// integer 1.
/// </summary>
public struct RoleGiftStateInfo
{
    public ROLEGIFT_TYPE CurGiftType;
    public GIFT_STATE_TYPE CurGiftState;
    public bool CurFingerState;
    public RoleGiftStateInfo(ROLEGIFT_TYPE _giftType, GIFT_STATE_TYPE _giftState, bool _fingerState)
    {
        this.CurGiftType = _giftType;
        this.CurGiftState = _giftState;
        this.CurFingerState = _fingerState;
    }
    public RoleGiftStateInfo(string _giftType, string _giftState, string _fingerState)
    {
        this.CurGiftType = (ROLEGIFT_TYPE)(int.Parse(_giftType));
        this.CurGiftState = _giftState.Convert2EnumType<GIFT_STATE_TYPE>();
        this.CurFingerState = int.Parse(_fingerState) == 1;
    }
    public RoleGiftStateInfo(LitJson.JsonData _roleGiftData)
    {
        this.CurGiftType = (ROLEGIFT_TYPE)(int.Parse(_roleGiftData["giftid"].ToString()));
        this.CurGiftState = (_roleGiftData["state"].ToString()).Convert2EnumType<GIFT_STATE_TYPE>();
        this.CurFingerState = int.Parse(_roleGiftData["finger"].ToString()) == 1;
    }
}
