/// <summary>
/// Kind of weapon; its number indexes WeaponManager's prefab list.
/// </summary>
public enum WeaponType
{
    // The hero's throw.
    Normal = 0,
}
