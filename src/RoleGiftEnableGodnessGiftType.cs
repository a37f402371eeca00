/// <summary>
/// Whether and how the goddess (BHMother) gift pack is offered; 0 is not offered.
/// </summary>
public enum RoleGiftEnableGodnessGiftType
{
}
