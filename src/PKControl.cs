using UnityEngine;

/// <summary>
/// The PK rival (tagged RivalStr): runs the race at the hero's speed times the theme's rate, in the
/// lane across from the hero's, takes the hero's thrown weapons (BeAttack), and ends the race when
/// a runner reaches the end or its HP is gone. It stands still while the run is paused.
/// </summary>
public class PKControl : MonoBehaviour
{
	public int MaxHP = 100;
	// how far right of the road's middle the rival runs (the hero's PK lane is on the left)
	public float SideOffset = 2f;

	public int HP { get; private set; }
	public float Distance { get; private set; }

	private float speedRate;
	private bool raceOver;

	public void Init(float _speedRate)
	{
		speedRate = _speedRate;
		Distance = 0;
		HP = MaxHP;
		raceOver = false;
		PKProgressbar.m_pIns.UpdateHP(HP, MaxHP);
	}

	/// <summary>
	/// A thrown weapon hit the rival; at no HP left the player wins.
	/// </summary>
	public void BeAttack(int _damage)
	{
		if (raceOver)
		{
			return;
		}
		HP = Mathf.Max(0, HP - _damage);
		PKProgressbar.m_pIns.UpdateHP(HP, MaxHP);
		if (HP == 0)
		{
			endRace(PKEND_TYPE.RivalDeath);
		}
	}

	private void Update()
	{
		// The rival also waits while the hero lies dead before the revive offer.
		if (raceOver || !Singleton<GameModeControl>.Instance.IsInPKMode() || GameUIController.m_pIns.m_PauseGame || GameUIController.m_pIns.BeInTipShowing)
		{
			return;
		}

		Distance += SpeedManager.m_pIns.speed * speedRate * Time.deltaTime;
		float _roleDistance = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
		// Along the road from the hero's start line, on the side across from the hero's PK lane.
		Transform _start = RoleControl.m_pIns.InitSceneStart;
		transform.position = _start.position + _start.forward * Distance + _start.right * SideOffset;
		transform.rotation = _start.rotation;
		PKProgressbar.m_pIns.UpdateProgress(RoleControl.m_pIns.transform.position, _roleDistance, transform.position, Distance);

		if (_roleDistance >= PKRunningLogic.m_pIns.RoadDistance)
		{
			endRace(PKEND_TYPE.PlayerArrive);
		}
		else if (Distance >= PKRunningLogic.m_pIns.RoadDistance)
		{
			endRace(PKEND_TYPE.RivalArrive);
		}
	}

	private void endRace(PKEND_TYPE _endType)
	{
		raceOver = true;
		PKRunningLogic.m_pIns.EndRace(_endType);
	}
}
