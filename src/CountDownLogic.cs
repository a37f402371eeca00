using UnityEngine;

/// <summary>
/// The count before play goes on (after a revive or the pause panel): COUNT_DOWN_SECONDS shown one
/// a second, then the game is unpaused. CountDownEnd stops it without unpausing.
/// </summary>
public class CountDownLogic : MonoBehaviour
{
    public static CountDownLogic m_pIns = null;

    public const int COUNT_DOWN_SECONDS = 3;

    public UILabel CountDownLabel;

    public int CurCount { get; private set; }
    public bool BeCounting { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The run starts without a count.
    /// </summary>
    public void Init()
    {
        CountDownEnd();
    }

    public void Reset()
    {
        CountDownEnd();
        CurCount = 0;
    }

    public void CountDownStart()
    {
        CancelInvoke("countDownTick");
        CurCount = COUNT_DOWN_SECONDS;
        BeCounting = true;
        CountDownLabel.gameObject.SetActive(true);
        CountDownLabel.SetText(CurCount);
        SoundController.m_pIns.PlaySoundByName("CountDown");
        InvokeRepeating("countDownTick", 1f, 1f);
    }

    private void countDownTick()
    {
        CurCount--;
        if (CurCount > 0)
        {
            CountDownLabel.SetText(CurCount);
            SoundController.m_pIns.PlaySoundByName("CountDown");
            return;
        }
        CountDownEnd();
        GameUIController.m_pIns.PauseGame(false);
    }

    public void CountDownEnd()
    {
        CancelInvoke("countDownTick");
        BeCounting = false;
        CountDownLabel.gameObject.SetActive(false);
    }
}
