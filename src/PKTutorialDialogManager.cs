using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PK dialogs (CSV/PKTutorial), shown whether or not the level tutorial is on: steps 0-2 tell
/// the PK rules on the first PK race, step 3 offers the one tutorial revive and then shows the
/// free revive offer.
/// </summary>
public class PKTutorialDialogManager : TutorialDialogBase
{
	public static PKTutorialDialogManager m_pIns = null;

	[SerializeField]
	private string contentFileName = "PKTutorial";

	private void Awake()
	{
		m_pIns = this;
	}

	public override List<Content> ContentLst
	{
		get
		{
			if (null == contentLst)
			{
				IList<TutorialDialogContent> lst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);

				contentLst = new List<Content>();

				// The rules, one line after the other.
				contentLst.Add(new Content(lst[0], () =>
				{
					TutorialDialogLogic(1);
				}));

				contentLst.Add(new Content(lst[1], () =>
				{
					TutorialDialogLogic(2);
				}));

				contentLst.Add(new Content(lst[2], () =>
				{
					destroyDialog();
				}));

				// The tutorial revive: the free revive offer follows the dialog.
				contentLst.Add(new Content(lst[3], () =>
				{
					destroyDialog();
					GameUIController.m_pIns.ShowTutorialResurrectTip();
				}));
			}

			return contentLst;
		}
	}

	/// <summary>
	/// Opens dialog step _index on the shared dialog panel.
	/// </summary>
	public void TutorialDialogLogic(int _index)
	{
		DialogIndex = _index;
		destroyDialog();
		DialogObj = DialogManager.m_pIns.GetDialogPrefab<PKTutorialDialogManager>(ContentLst[DialogIndex], this);
	}
}
