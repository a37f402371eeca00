using UnityEngine;

/// <summary>
/// One row of the after-run rank board: place sprite, role icon, name, score. The rows stand
/// ROW_SPACE apart under the board's root, place 1 at the top (as RankLogic.GetCurItemList lays
/// them out).
/// </summary>
public class RankItemInfo : MonoBehaviour
{
    public const float ROW_SPACE = 90f;

    public UISprite RankIcon;
    public UISprite RoleIcon;
    public UILabel NameTxt;
    public UILabel ScoreTxt;
    /// <summary>
    /// Marks the player's own row.
    /// </summary>
    public GameObject SelfMarkObj;

    /// <summary>
    /// Index of the row on the board, 0 for place 1.
    /// </summary>
    public int RankIndex { get; private set; }

    /// <param name="_isOther">A row of another runner; false for the player's own.</param>
    public void InitItemDec(string _rankIcon, string _roleIcon, string _name, int _score, bool _isOther)
    {
        RankIcon.spriteName = _rankIcon;
        RoleIcon.spriteName = _roleIcon;
        NameTxt.SetText(_name);
        ScoreTxt.SetText(_score);
        SelfMarkObj.SetActive(!_isOther);
    }

    public void SetScore(int _score)
    {
        ScoreTxt.SetText(_score);
    }

    public void UpdateIcon(string _roleIcon)
    {
        RoleIcon.spriteName = _roleIcon;
    }

    /// <summary>
    /// The row takes place _index + 1: its place sprite and its slot on the board.
    /// </summary>
    public void UpdateRankIcon(string _rankIcon, int _index)
    {
        RankIndex = _index;
        RankIcon.spriteName = _rankIcon;
        transform.localPosition = new Vector3(0f, -ROW_SPACE * _index, 0f);
    }
}
