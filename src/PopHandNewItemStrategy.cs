/*
 * Its own OnEnable calls the inherited checkRMBSize, so enabling it gives textDescRmbNumber 30 or
 * 20.
 */
using UnityEngine;

public class PopHandNewItemStrategy : MainPanelShopItemStrategy {

    void OnEnable()
    {
        checkRMBSize();
    }
}
