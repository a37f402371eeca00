using UnityEngine;

/// <summary>
/// On the character panel: the panel's side of the hero display. CharacterManager (Init) tells it
/// which hero the panel shows.
/// </summary>
public class CharacterBase : MonoBehaviour
{
    public int ShowRoleType;
}
