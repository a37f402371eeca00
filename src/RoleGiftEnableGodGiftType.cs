/// <summary>
/// Whether and how the Mr Right (BHFather) gift pack is offered; 0 is not offered.
/// </summary>
public enum RoleGiftEnableGodGiftType
{
}
