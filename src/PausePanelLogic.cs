/*
 * Pause overlay: opening it ends the running countdown, and the back button closes the game-start
 * UI, reverses the scale tween, brings the main panel back and restarts the countdown, pushing
 * this panel for a later return.
 */
using UnityEngine;

public class PausePanelLogic : BaseWin
{
	public static PausePanelLogic m_pIns = null;

	private void Awake()
	{
		m_pIns = this;
	}

	private void OnEnable()
	{
		if (CountDownLogic.m_pIns != null)
		{
			CountDownLogic.m_pIns.CountDownEnd();
		}
	}

	public void Invoke_BackToGame()
	{
		UILogic.m_pIns.GameStartCloseUI();
		base.transform.GetComponentInChildren<TweenScale>().PlayReverse();
		UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
		CountDownLogic.m_pIns.CountDownStart();
		UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BringLastPanelIn()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}
}
