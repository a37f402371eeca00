/*
 * On each enable, sizes textDescRmbNumber's font by GameRunningInfo's EnableMM flag: 30 when set,
 * 20 otherwise.
 */
using UnityEngine;

public class VipInfoPanelShopItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel textDescRmbNumber;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 20;
    }
}
