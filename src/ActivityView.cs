/*
 * Implements the activity view callbacks by showing countdowns through TimeLimitView and keeping
 * GameRunningData's activity-awarded flag in step: set on start and before the finish, cleared on
 * finish.
 */
using UnityEngine;
using System;

public class ActivityView : MonoBehaviour, IActivityView
{
    public static ActivityView m_pIns = null;
    private void Awake()
    {
        m_pIns = this;
    }

    public void OnActivityPreStart(TimeSpan _countDown)
    {
        TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
    }

    public void OnActivityStart(TimeSpan _countDown)
    {
        GameRunningData.m_pIns.m_bIsActivityAwared = true;
        TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
    }

    /// <summary>
    /// The countdown is shown with the flag's earlier value, since the flag is set to true only
    /// afterwards.
    /// </summary>
    public void OnActivityPreFinish(TimeSpan _countDown)
    {
        TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
        GameRunningData.m_pIns.m_bIsActivityAwared = true;
    }

    public void OnActivityFinish()
    {
        TimeLimitView.instance.ActivityOver();
        GameRunningData.m_pIns.m_bIsActivityAwared = false;
    }

    /// <summary>
    /// Content changes need no action here.
    /// </summary>
    public void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime)
    {
    }
}
