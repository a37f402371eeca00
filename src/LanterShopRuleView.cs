/*
 * Resets the rule list view: it scrolls back to the start, re-lays out the grid, and toggles the
 * scroll view off and on to force a refresh.
 */
using UnityEngine;

public class LanterShopRuleView: MonoBehaviour
{
	[SerializeField] protected UIScrollView scrollView;
	[SerializeField] protected UIGrid uiGridObj;
	
	private GameObject father;
	
	private void Start()
	{
		father = uiGridObj.gameObject;
	}
	
	public void RefreshShow()
	{
		scrollView.ResetPosition();
		uiGridObj.repositionNow = true;		// after this statement, could delete the UIDragScrollView parament.
		scrollView.gameObject.SetActive(false);
		scrollView.gameObject.SetActive(true);
	}
}
