using UnityEngine;

/// <summary>
/// "Hero at full level" popup with the hero's icon and name. The index counts heroes from 0
/// (CurHeroType - 1).
/// </summary>
public class MaxLevelTip : MonoBehaviour
{
    [SerializeField] private UISprite roleIcon;
    [SerializeField] private UILabel roleNameTxt;

    public void ShowMaxLevel(int _roleIndex, string _roleName)
    {
        roleIcon.spriteName = IconTool.GetRoleIconName(_roleIndex + 1, string.Empty);
        roleNameTxt.SetText(_roleName);
        gameObject.SetActive(true);
    }

    public void Invoke_CloseMaxLevel()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.Invoke_CloseMaxLevel();
    }
}
