/*
 * Runs the role's titan transformation: a brief slow motion, growth to TitanRate times the
 * original scale, shrinking back, a camera shake factor ramp and a run-animation speed change.
 * OnTitanStateChangeHandler starts growth or shrinking by setting flags in the shared
 * TitanRunningData. CallUpdate must then run every frame to advance the slow-motion timer and both
 * transitions. Init has to come first, since every step uses the stored RoleControl, and Reset and
 * ResetTitan snap everything back to the captured originals.
 */
using UnityEngine;

public class TitanLogicClient
{
    #region Titan魔王变身逻辑
    private RoleControl curRoleControl;
    /// <summary>
    /// Shared singleton instance; its flags, not fields of this class, record which transition is
    /// running.
    /// </summary>
    private TitanRunningData titanRunningData = Singleton<TitanRunningData>.Instance;
    private Vector3 oriScale = Vector3.one;
    private float oriRunAnimSpeed = 1;
    private float oriTimeScale = 1;
    private bool beInSlip;
    private bool activeSlipCount;
    private float slipTimer;
    /// <summary>
    /// Time.deltaTime is scaled by this value, so the 0.15 slip time lasts about 0.15 / 0.08 = 1.9
    /// real seconds if nothing else changes the time scale.
    /// </summary>
    private float slipTimeScaleWhenTitan = 0.08f;
    private float slipTime = 0.15f;

    public float ShakeFactor = 10;
    private float minShakeFactor = 2;
    private float maxShakeFactor = 10;
    private float shakeFactorRate = 10;

    public void Init(RoleControl _roleControl)
    {
        curRoleControl = _roleControl;
        ShakeFactor = minShakeFactor;
    }

    #region Titan Trigger Logic
    public void OnTitanStateChangeHandler(bool _beInTitanState)
    {
        titanRunningData.BeInTitanState = _beInTitanState;
        // The state flag is already stored; the transition and its slow motion stop and scale and
        // run speed snap back at once.
        if (RoleRunLogic.m_pIns.IsResetTitan)
        {
            Reset();
            ResetTitan();
            return;
        }
        if (titanRunningData.BeInTitanState)
        {
            CameraFocus.m_pIns.SetPreTitanFollow();

            // Originals are captured only when no transition is running, so re-entering titan
            // mid-shrink keeps the true base scale rather than an enlarged one.
            if (!titanRunningData.BeDeTitaning && !titanRunningData.BeTitaning)
            {
                oriScale = curRoleControl.transform.localScale;
                oriRunAnimSpeed = curRoleControl.m_runAnimationSpeed;
            }

            // Without ActiveRunAnimDelta the run speed jumps at once; with it, titaning ramps the
            // speed down.
            if (!titanRunningData.ActiveRunAnimDelta)
            {
                curRoleControl.m_runAnimationSpeed = titanRunningData.RunSpeedInTitan;
                curRoleControl.ContinueAnim();
            }

            // Slow motion starts only on a fresh growth, so repeated true events while growing
            // don't restart the timer.
            if (!titanRunningData.BeTitaning)
            {
                setSlip();
                activeSlipCount = true;
            }
            titanRunningData.BeTitaning = true;
            titanRunningData.BeDeTitaning = false;

            // 如果角色跑在Boss身后则隐藏Boss血条
            if (PKProgressbar.m_pIns != null)
            {
                float tiltZ = PKProgressbar.m_pIns.RoleInfo.CurPos.z - PKProgressbar.m_pIns.NPCInfo.CurPos.z;

                if (tiltZ < 0)
                {
                    PKProgressbar.m_pIns.CouldShowPKHP = false;
                    NPCViewLogic.m_pIns.HideHP();
                }
            }
        }
        else
        {
            if (!titanRunningData.ActiveRunAnimDelta)
            {
                curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
                curRoleControl.ContinueAnim();
            }
            titanRunningData.BeTitaning = false;
            // Plays PostTitan only when no shrink is already running, so repeated false events
            // play it once.
            if (!titanRunningData.BeDeTitaning)
            {
                SoundController.m_pIns.PlaySoundByName("PostTitan");
            }
            titanRunningData.BeDeTitaning = true;

            if (PKProgressbar.m_pIns != null)
            {
                PKProgressbar.m_pIns.CouldShowPKHP = true;
            }
        }
    }
    private void setSlip()
    {
        curRoleControl.RestoreTimeScale();
        if (!beInSlip)
        {
            beInSlip = true;
            oriTimeScale = Time.timeScale;
            Time.timeScale = slipTimeScaleWhenTitan;
        }
    }
    /// <summary>
    /// With no slow motion active, it only clears the counter and calls RestoreTimeScale again.
    /// </summary>
    public void ResetSlip()
    {
        if (beInSlip)
        {
            beInSlip = false;
            Time.timeScale = oriTimeScale;
        }
        activeSlipCount = false;
        slipTimer = 0;
        curRoleControl.RestoreTimeScale();
    }
    private void slipCount()
    {
        if (!activeSlipCount)
        {
            return;
        }
        if (slipTimer < slipTime)
        {
            slipTimer += Time.deltaTime;
        }
        else
        {
            slipTimer = 0;
            activeSlipCount = false;
            ResetSlip();
        }
    }
    #endregion

    #region Titan Performance
    private void titaning()
    {
        if (!titanRunningData.BeTitaning)
        {
            return;
        }
        // Only x is compared. Example: base scale 1, TitaningRate 5 and TitanRate 3.5 reach the
        // target after (3.5 - 1) / 5 = 0.5 scaled seconds.
        float rate = curRoleControl.transform.localScale.x / oriScale.x;
        if (rate >= titanRunningData.TitanRate)
        {
            ShakeFactor = maxShakeFactor;
            // Snaps to the exact target to drop the overshoot from the last frame's step.
            curRoleControl.transform.localScale = oriScale * titanRunningData.TitanRate;
            titanRunningData.BeTitaning = false;
            if (titanRunningData.ActiveRunAnimDelta)
            {
                curRoleControl.m_runAnimationSpeed = titanRunningData.RunSpeedInTitan;
                curRoleControl.ContinueAnim();
            }
        }
        else
        {
            // Grows by a fixed amount per second on every axis, not in proportion to the base
            // scale.
            curRoleControl.transform.localScale += Vector3.one * Time.deltaTime * titanRunningData.TitaningRate;
            if (ShakeFactor <= maxShakeFactor)
            {
                ShakeFactor += Time.deltaTime * shakeFactorRate;
            }
            if (titanRunningData.ActiveRunAnimDelta && curRoleControl.m_runAnimationSpeed >= titanRunningData.RunSpeedInTitan)
            {
                curRoleControl.m_runAnimationSpeed -= Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
            }
        }
    }
    private void deTitaning()
    {
        if (!titanRunningData.BeDeTitaning)
        {
            return;
        }
        // Once the x ratio reaches 1, scale and shake return to base and the camera switches to
        // post-titan follow.
        if (curRoleControl.transform.localScale.x / oriScale.x <= 1)
        {
            ShakeFactor = minShakeFactor;
            curRoleControl.transform.localScale = oriScale;
            titanRunningData.BeDeTitaning = false;
            if (titanRunningData.ActiveRunAnimDelta)
            {
                curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
                curRoleControl.ContinueAnim();
            }
            CameraFocus.m_pIns.SetPostTitanFollow();
        }
        else
        {
            curRoleControl.transform.localScale -= Vector3.one * Time.deltaTime * titanRunningData.TitaningRate;
            if (ShakeFactor >= minShakeFactor)
            {
                ShakeFactor -= Time.deltaTime * shakeFactorRate;
            }
            if (titanRunningData.ActiveRunAnimDelta && curRoleControl.m_runAnimationSpeed <= oriRunAnimSpeed)
            {
                curRoleControl.m_runAnimationSpeed += Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
            }
        }
    }
    #endregion

    #region Reset
    /// <summary>
    /// Clears whichever transition is running and restores base scale and run speed, then resets
    /// shake and slow motion; the camera follow mode is left as it is.
    /// </summary>
    public void Reset()
    {
        if (titanRunningData.BeTitaning)
        {
            titanRunningData.BeTitaning = false;
            ResetTitan();
        }
        if (titanRunningData.BeDeTitaning)
        {
            titanRunningData.BeDeTitaning = false;
            ResetTitan();
        }
        ShakeFactor = minShakeFactor;
        ResetSlip();
    }
    public void ResetTitan()
    {
        curRoleControl.transform.localScale = oriScale;
        curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
    }
    #endregion

    #endregion

    /// <summary>
    /// The handler keeps at most one of growing and shrinking set, so only one of the last two
    /// calls does work in a frame.
    /// </summary>
    public void CallUpdate()
    {
        slipCount();
        titaning();
        deTitaning();
    }
}
