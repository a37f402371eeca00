/*
 * On Start, logs at error level PayManager's shop entry for PayType.Item9.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPPopLogic : MonoBehaviour
{
	private void Start()
	{
        Debug.LogError("dsdsds:" + PayManager.m_pIns.ShopItemMap.GetValueByKey(PayType.Item9, default(KeyValuePair<ChipType, int>)));
	}
}
