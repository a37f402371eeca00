/// <summary>
/// Kind of weapon; its number indexes WeaponManager's prefab list.
/// </summary>
public enum WeaponType
{
}
