/*
 * Hero panel script that publishes itself as the static m_pIns in Awake, so the last awakened
 * instance wins, and forwards activate and unlock requests by role type to GameRunningData.
 */
using UnityEngine;

public class HeroPanelLogic : MonoBehaviour
{
	public static HeroPanelLogic m_pIns = null;

	public int CurRoleType;


	private void Awake()
	{
		m_pIns = this;
	}


	public void Invoke_HeroSkillPanel()
	{

	}


	public void Invoke_HeroItemPanel()
	{

	}


	public void Invoke_ActiveHero(int _curRoleType)
	{
		GameRunningData.m_pIns.ActiveHero(_curRoleType);
	}


	public void Invoke_UnlockHero(int _curRoleType)
	{
		GameRunningData.m_pIns.UnlockHero(_curRoleType);
	}


	private void Start()
	{
		init();
	}


	private void init()
	{

	}
}
