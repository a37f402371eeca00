/*
 * On each enable, sets four labels by GameRunningInfo's EnableMM flag. When it is set, the two
 * number labels grow (25 instead of 15, 26 instead of 17) and move: textDescRmbNumber goes to
 * (-110,-75) instead of (-103,-90), and giftDescRmbNumber goes to y -175 instead of -170.
 * Meanwhile superResurrect and answerQuesResurrect both shrink from 33 to 22.
 */
using UnityEngine;

public class ResurrectItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel textDescRmbNumber;
    [SerializeField]
    UILabel giftDescRmbNumber;
    [SerializeField]
    UILabel superResurrect;
    [SerializeField]
    UILabel answerQuesResurrect;
    
    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        textDescRmbNumber.transform.localPosition = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(-110, -75) : new Vector3(-103, -90);
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 25 : 15;
        giftDescRmbNumber.transform.localPosition = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(110, -175) : new Vector3(110, -170);
        giftDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 26 : 17;
        superResurrect.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 22 : 33;
        answerQuesResurrect.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 22 : 33;
    }
}
