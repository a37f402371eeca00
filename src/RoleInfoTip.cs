using UnityEngine;

/// <summary>
/// The hero guide popup (角色图鉴) of the character panel.
/// </summary>
public class RoleInfoTip : MonoBehaviour
{
    public void Invoke_CloseRoleInfo()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
