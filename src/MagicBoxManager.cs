using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// Scene script for the magic box of the begin-of-run panel: each of the day's pre-run answer
/// chances asks a question, and the right answer draws random begin-of-run items.
/// </summary>
public class MagicBoxManager : MonoBehaviour
{
    public static MagicBoxManager m_pIns = null;

    public MagicBoxRunningData MBRunningData { get; private set; }

    // The items a draw can give.
    private static readonly int[] drawItemArr = { ItemType.IBDash, ItemType.IBPlane };

    private GameObject magicBoxEffect;

    void Awake()
    {
        m_pIns = this;
        MBRunningData = new MagicBoxRunningData();
    }

    /// <summary>
    /// The effect that shows while a draw is left.
    /// </summary>
    public void SetMagicBoxEffect(GameObject _effect)
    {
        magicBoxEffect = _effect;
    }

    public void ShowSetting()
    {
        if (magicBoxEffect != null)
            magicBoxEffect.SetActive(GamePlayerPrefsData.Instance.PreWarAnswerChance > 0);
    }

    /// <summary>
    /// Spends one of today's pre-run answer chances on a question; the right answer draws the items.
    /// </summary>
    public void Invoke_RandomMB()
    {
        int _chance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        if (_chance > 0)
        {
            GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue(_chance - 1);
            PreWarAnswerPanelLogic.m_pInstance.Ask(draw);
        }
        ShowSetting();
    }

    /// <summary>
    /// One random begin-of-run item a box level, to the stock.
    /// </summary>
    void draw()
    {
        for (int i = 0; i < MBRunningData.DrawCount; i++)
        {
            int itemType = drawItemArr[UnityEngine.Random.Range(0, drawItemArr.Length)];
            ItemClassManager.m_pIns.GetItem(itemType, 1, true);
            Debug.Log("MagicBox draw:\t" + ItemType.GetNameByType(itemType));
        }
    }
}
