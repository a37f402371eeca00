/*
 * Collects UIPlayTween components so they can all be enabled or disabled at once. The private
 * constructor always creates the list, so RegistTween needs no null check, and registering a tween
 * twice adds it twice.
 */
using System.Collections.Generic;

public class InitPanelData
{
	private InitPanelData()
	{
		if (forceColseTweenLst == null)
		{
			forceColseTweenLst = new List<UIPlayTween>();
		}
	}


	public void RegistTween(UIPlayTween _playTween)
	{
		forceColseTweenLst.Add(_playTween);
	}


	public void OpenTween()
	{
		for (int i = 0; i < forceColseTweenLst.Count; i++)
		{
			forceColseTweenLst[i].enabled = true;
		}
	}


	public void DisableTween()
	{
		for (int i = 0; i < forceColseTweenLst.Count; i++)
		{
			forceColseTweenLst[i].enabled = false;
		}
	}


	private IList<UIPlayTween> forceColseTweenLst;
}
