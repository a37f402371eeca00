using UnityEngine;

/// <summary>
/// One row of the rank list: place, player's icon and name, score, the role played; the
/// player's own row is marked.
/// </summary>
public class RankViewItem : MonoBehaviour
{
    public UILabel RankTxt;
    public UISprite UserIcon;
    public UILabel UserNameTxt;
    public UILabel ScoreTxt;
    public UISprite RoleIcon;
    public GameObject SelfMarkObj;

    /// <summary>
    /// A row without a place (0 or less) reads "暂无".
    /// </summary>
    public void Init(RankItem _item)
    {
        RankTxt.SetText(_item.CurRank > 0 ? _item.CurRank.ToString() : "暂无");
        UserIcon.spriteName = _item.IconName;
        UserNameTxt.SetText(_item.UName);
        ScoreTxt.SetText(_item.CurScore);
        RoleIcon.spriteName = IconTool.GetRoleIconName(_item.RoleType, string.Empty);
        SelfMarkObj.SetActive(_item.UID != null && _item.IsSelf);
    }
}
