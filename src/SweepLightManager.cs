/*
 * Plays a light sweep as a flip-book. The SweepLight frames are shown one at a time, each for
 * ChangePicTime seconds; after the last frame all are hidden and the sweep waits WaitTime before
 * it repeats. isStart starts false, so the first sweep begins only after one wait.
 */
using UnityEngine;

public class SweepLightManager : MonoBehaviour {

    /// <summary>
    /// interval of per picture change
    /// </summary>
    public float ChangePicTime = 0.1f;
    /// <summary>
    /// interval of per time
    /// </summary>
    public float WaitTime = 1.0f;

    /// <summary>
    /// pictures collector
    /// </summary>
    public GameObject[] SweepLight;

    private bool isStart;
    private float m_Timer;
    private float m_HoldOnTimer;
    private int picNumber;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            m_Timer += Time.deltaTime;
            // With ChangePicTime 0.1 and five frames, the frames appear at 0.1 to 0.5 s and
            // everything hides at 0.6 s. Resetting to zero drops any overshoot.
            if (m_Timer >= ChangePicTime)
            {
                m_Timer = 0;

                allSetFalse();
                // Past the last frame, all frames stay hidden, the index rewinds and the sweep
                // switches to waiting.
                if (picNumber >= SweepLight.Length)
                {
                    isStart = false;
                    picNumber = 0;
                }
                else
                {
                    SweepLight[picNumber].SetActive(true);

                    picNumber++;

                }

            }
        }

        // This also runs in the same frame a sweep ends, so the wait starts counting at once.
        if (!isStart)
        {
            m_HoldOnTimer += Time.deltaTime;
            if (m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0;
                isStart = true;
            }
        }


    }

    void allSetFalse()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }

}
