/*
 * On each enable, sizes textDescRmbNumber's font by GameRunningInfo's EnableMM flag: 21 when set,
 * 15 otherwise.
 */
using UnityEngine;

public class CheckLevelBoxItemStrategy : MonoBehaviour {

    [SerializeField]
    UILabel textDescRmbNumber;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 21 : 15;
    }
}
