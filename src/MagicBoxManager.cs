using System;
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// Scene script for the magic box of the begin-of-run panel: a few draws a day, each giving one
/// random begin-of-run item.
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

    /// <summary>
    /// The draws left today; the count starts again each day.
    /// </summary>
    public int LeftDrawCount
    {
        get
        {
            if (LocalInfoLogic.m_pIns.GetString("MagicBoxDrawDate", string.Empty) != DateTime.Now.ToString("yyyyMMdd"))
                return MBRunningData.DrawCountPerDay;
            return MBRunningData.DrawCountPerDay - LocalInfoLogic.m_pIns.GetInt("MagicBoxDrawCount", 0);
        }
    }

    public void ShowSetting()
    {
        if (magicBoxEffect != null)
            magicBoxEffect.SetActive(LeftDrawCount > 0);
    }

    /// <summary>
    /// Uses one of today's draws: one random item goes to the stock.
    /// </summary>
    public void Invoke_RandomMB()
    {
        if (LeftDrawCount <= 0)
        {
            ShowSetting();
            return;
        }
        int used = MBRunningData.DrawCountPerDay - LeftDrawCount + 1;
        LocalInfoLogic.m_pIns.SetString("MagicBoxDrawDate", DateTime.Now.ToString("yyyyMMdd"));
        LocalInfoLogic.m_pIns.SetInt("MagicBoxDrawCount", used);
        int itemType = drawItemArr[UnityEngine.Random.Range(0, drawItemArr.Length)];
        ItemClassManager.m_pIns.GetItem(itemType, 1, true);
        Debug.Log("MagicBox draw:\t" + ItemType.GetNameByType(itemType));
        ShowSetting();
    }
}
