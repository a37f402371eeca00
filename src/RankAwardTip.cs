using UnityEngine;

/// <summary>
/// The rank-rise award popup. AwardShow fills the award of every rank passed while the rank
/// animation plays; ShowRankUpAward then shows it with the new rank.
/// </summary>
public class RankAwardTip : MonoBehaviour
{
    [SerializeField] private UILabel coinTxt;
    [SerializeField] private UILabel gemTxt;
    [SerializeField] private UILabel rankTxt;
    [SerializeField] private UILabel rankNameTxt;

    /// <summary>
    /// Sums the ranks' awards as RankPanelLogic grants them: config index i - 2 for i from
    /// _lastRank down to _bestRank + 1 (rank 5 to rank 3 sums indices 3 and 2).
    /// </summary>
    public void AwardShow(int _lastRank, int _bestRank)
    {
        int _coin = 0;
        int _gem = 0;
        for (int i = _lastRank; i > _bestRank; i--)
        {
            RankAward _award = RankInfo.RankConfigLst[i - 2].Award;
            _coin += _award.Coin;
            _gem += _award.Gem;
        }
        coinTxt.SetText("x" + _coin);
        gemTxt.SetText("x" + _gem);
        // Hidden until the rank animation ends.
        gameObject.SetActive(false);
    }

    public void ShowRankUpAward(int _bestRank, string _rankName)
    {
        rankTxt.SetText(_bestRank);
        rankNameTxt.SetText(_rankName);
        gameObject.SetActive(true);
    }

    public void Invoke_CloseRankAward()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
