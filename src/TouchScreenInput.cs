using UnityEngine;

/// <summary>
/// Turns the player's swipes into the hero's moves: left or right changes lane, up jumps, down
/// slides. A swipe is the finger's travel (_dx, _dy, in pixels) from touch to release; shorter than
/// MIN_SWIPE_DISTANCE both ways it is a tap, which throws the hero's weapon. Swipes count only while m_bStart is
/// set (a run has been set up) and the hero is running; the tutorial hears of every tap.
/// </summary>
public class TouchScreenInput : MonoBehaviour
{
    public static TouchScreenInput m_pIns = null;

    public const float MIN_SWIPE_DISTANCE = 50f;

    [HideInInspector]
    public bool m_bStart;

    void Awake()
    {
        m_pIns = this;
    }

    public void Reset()
    {
        m_bStart = false;
    }

    private bool accept
    {
        get { return m_bStart && RoleControl.m_pIns.IsRunning; }
    }

    /// <summary>
    /// A swipe of _dx, _dy pixels (x to the right, y up): the longer direction wins.
    /// </summary>
    public void OnSwipe(float _dx, float _dy)
    {
        if (Mathf.Abs(_dx) < MIN_SWIPE_DISTANCE && Mathf.Abs(_dy) < MIN_SWIPE_DISTANCE)
        {
            OnTap();
            return;
        }
        if (Mathf.Abs(_dx) > Mathf.Abs(_dy))
        {
            if (_dx > 0)
            {
                OnSwipeRight();
            }
            else
            {
                OnSwipeLeft();
            }
        }
        else
        {
            if (_dy > 0)
            {
                OnSwipeUp();
            }
            else
            {
                OnSwipeDown();
            }
        }
    }

    public void OnTap()
    {
        if (accept)
        {
            RoleControl.m_pIns.Throw();
        }
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.TAP);
    }

    public void OnSwipeLeft()
    {
        if (accept)
        {
            RoleControl.m_pIns.MoveLeft();
        }
    }

    public void OnSwipeRight()
    {
        if (accept)
        {
            RoleControl.m_pIns.MoveRight();
        }
    }

    public void OnSwipeUp()
    {
        if (accept)
        {
            RoleControl.m_pIns.Jump();
        }
    }

    public void OnSwipeDown()
    {
        if (accept)
        {
            RoleControl.m_pIns.Slide();
        }
    }
}
