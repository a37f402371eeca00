using UnityEngine;

/// <summary>
/// The PK bar on the in-run panel: how far the hero (RoleInfo) and the rival (NPCInfo) are along
/// the race, the hero's state icon and the rival's HP. Hidden outside PK runs.
/// </summary>
public class PKProgressbar : MonoBehaviour
{
	public static PKProgressbar m_pIns = null;

	public class RunnerInfo
	{
		// where the runner is in the world, and how far it has run
		public Vector3 CurPos;
		public float Distance;
	}

	public RunnerInfo RoleInfo = new RunnerInfo();
	public RunnerInfo NPCInfo = new RunnerInfo();

	public UIProgressBar RoleBar;
	public UIProgressBar NPCBar;
	public UISprite RoleStateSpr;
	public GameObject HPObj;
	public UIProgressBar NPCHPBar;

	private float roadDistance;
	private PKStatus curStatus;

	private bool couldShowPKHP;
	/// <summary>
	/// Whether the rival's HP shows (off while the titan hero runs behind the rival).
	/// </summary>
	public bool CouldShowPKHP
	{
		get { return couldShowPKHP; }
		set
		{
			couldShowPKHP = value;
			HPObj.SetActive(value);
		}
	}

	private void Awake()
	{
		m_pIns = this;
	}

	/// <summary>
	/// A PK race starts over _roadDistance: both runners at the start, the rival's HP (and its bar) shown.
	/// </summary>
	public void PKInit(float _roadDistance)
	{
		gameObject.SetActive(true);
		roadDistance = _roadDistance;
		RoleInfo.Distance = 0;
		NPCInfo.Distance = 0;
		ExMethod.SetValue(RoleBar, 0);
		ExMethod.SetValue(NPCBar, 0);
		CouldShowPKHP = true;
		NPCViewLogic.m_pIns.ShowHP();
		UpdateRoleState(PKStatus.Run);
	}

	/// <summary>
	/// Not a PK run: the bar and the rival's HP bar go away.
	/// </summary>
	public void NonePKInit()
	{
		CouldShowPKHP = false;
		NPCViewLogic.m_pIns.HideHP();
		gameObject.SetActive(false);
	}

	public void UpdateRoleState(PKStatus _status)
	{
		curStatus = _status;
		RoleStateSpr.spriteName = "PK_State_" + _status;
	}

	/// <summary>
	/// Both runners' places this frame; the hero shows as running again once he moves on after a
	/// revive.
	/// </summary>
	public void UpdateProgress(Vector3 _rolePos, float _roleDistance, Vector3 _npcPos, float _npcDistance)
	{
		if (curStatus != PKStatus.Run && _roleDistance > RoleInfo.Distance)
		{
			UpdateRoleState(PKStatus.Run);
		}
		RoleInfo.CurPos = _rolePos;
		RoleInfo.Distance = _roleDistance;
		NPCInfo.CurPos = _npcPos;
		NPCInfo.Distance = _npcDistance;
		ExMethod.SetValue(RoleBar, Mathf.Clamp01(_roleDistance / roadDistance));
		ExMethod.SetValue(NPCBar, Mathf.Clamp01(_npcDistance / roadDistance));
	}

	public void UpdateHP(int _hp, int _maxHP)
	{
		ExMethod.SetValue(NPCHPBar, (float)_hp / _maxHP);
	}
}
