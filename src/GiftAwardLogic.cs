using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The awards list of the gift award tip (on the redeem-success tip): one icon and count per
/// award, in the tip's slots; slots left over are hidden.
/// </summary>
public class GiftAwardLogic : MonoBehaviour
{
    public UILabel TitleTxt;
    public UISprite[] AwardIcons;
    public UILabel[] AwardNums;

    private IDictionary<ChipType, int> awardMap = new Dictionary<ChipType, int>();

    public void Bind(IDictionary<ChipType, int> _map)
    {
        awardMap = _map;
    }

    /// <summary>
    /// _isRedeemGift: the awards of a redeemed gift code; otherwise of the login award.
    /// </summary>
    public void InitShow(bool _isRedeemGift)
    {
        ExMethod.SetText(TitleTxt, _isRedeemGift ? "兑换成功" : "累计登录奖励");
        int i = 0;
        foreach (KeyValuePair<ChipType, int> _award in awardMap)
        {
            // The tip has a fixed number of slots; awards beyond them are granted but not shown.
            if (i >= AwardIcons.Length)
            {
                break;
            }
            AwardIcons[i].gameObject.SetActive(true);
            AwardNums[i].gameObject.SetActive(true);
            MailAwardIconTools.m_pIns.SetSprite(ref AwardIcons[i], _award.Key, ATTACHICON_TYPE.ALONE);
            ExMethod.SetText(AwardNums[i], "x" + _award.Value);
            i++;
        }
        for (; i < AwardIcons.Length; i++)
        {
            AwardIcons[i].gameObject.SetActive(false);
            AwardNums[i].gameObject.SetActive(false);
        }
    }
}
