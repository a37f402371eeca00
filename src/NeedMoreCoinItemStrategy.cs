/*
 * On each enable, resizes four widgets by GameRunningInfo's EnableMM flag, which is read again for
 * each one. When the flag is set, both number labels grow (29 instead of 24, 30 instead of 20),
 * while yesBtn scales to 0.8 and its word label shrinks from 40 to 30.
 */
using UnityEngine;

public class NeedMoreCoinItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel textDescRmbNumber;

    [SerializeField]
    UILabel rmbNumber;

    [SerializeField]
    GameObject yesBtn;

    [SerializeField]
    UILabel yesBtnWord;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 29 : 24;
        rmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 20;
        yesBtn.transform.localScale = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(0.8f, 0.8f) : Vector3.one;
        yesBtnWord.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 40;
    }
}
