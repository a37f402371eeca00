using LitJson;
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

    private RankItem item;

    /// <summary>
    /// A row without a place (0 or less) reads "暂无".
    /// </summary>
    public void Init(RankItem _item)
    {
        item = _item;
        RankTxt.SetText(_item.CurRank > 0 ? _item.CurRank.ToString() : "暂无");
        UserIcon.spriteName = _item.IconName;
        UserNameTxt.SetText(_item.UName);
        ScoreTxt.SetText(_item.CurScore);
        RoleIcon.spriteName = IconTool.GetRoleIconName(_item.RoleType, string.Empty);
        SelfMarkObj.SetActive(_item.UID != null && _item.IsSelf);
    }

    /// <summary>
    /// A tap fetches the player's detail and opens it over the list (a funny-rank row opens the
    /// funny-rank detail).
    /// </summary>
    public void Invoke_ShowDetail()
    {
        FunnyRankItem _funnyItem = item as FunnyRankItem;
        Singleton<ServerLogic>.Instance.GetRankDetailInfo(_funnyItem != null, item.UID, item.CurSeasonID, _reply =>
        {
            item.FillValue(JsonMapper.ToObject(_reply.Split('|')[1]));
            if (_funnyItem != null)
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.FUNNYRANKDETAIL_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.FUNNYRANKLST_PANEL);
                FunnyRankDetailPanel.m_pIns.Init(_funnyItem);
            }
            else
            {
                UILogic.m_pIns.BringIn(PANEL_NAME.RANKDETAIL_PANEL);
                UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
                RankDetailPanel.m_pIns.Init(item);
            }
        }, _error => Debug.LogError("GetRankDetailInfo fail:\t" + _error));
    }
}
