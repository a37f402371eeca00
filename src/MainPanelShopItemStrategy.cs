/*
 * On each enable, sizes textDescRmbNumber's font by GameRunningInfo's EnableMM flag, 30 or 20;
 * checkRMBSize is virtual and the field protected, so subclasses can reuse or change it.
 */
using UnityEngine;

public class MainPanelShopItemStrategy : MonoBehaviour {
    
    [SerializeField]
    protected UILabel textDescRmbNumber;
    
    void OnEnable()
    {
        checkRMBSize();
    }

    protected virtual void checkRMBSize()
    {
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 20;
    }
}
