/*
 * On each enable, sizes three labels by GameRunningInfo's EnableMM flag: both number labels grow
 * from 29 to 35 when it is set, while buyNowText shrinks from 41 to 30.
 */
using UnityEngine;

public class SummerItemStrategy : MonoBehaviour {

    [SerializeField]
    UILabel proRmbNumber;

    [SerializeField]
    UILabel presentRmbNumber;

    [SerializeField]
    UILabel buyNowText;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        proRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 35 : 29;
        presentRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 35 : 29;
        buyNowText.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 41;
    }
}
