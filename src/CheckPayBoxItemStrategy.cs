/*
 * On each enable, adjusts two widgets by GameRunningInfo's EnableMM flag. When it is set,
 * textDescRmbNumber's font is 23 instead of 20, and buyBtn shrinks to 0.8 scale instead of unit
 * scale.
 */
using UnityEngine;

public class CheckPayBoxItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel textDescRmbNumber;

    [SerializeField]
    GameObject buyBtn;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        textDescRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 23 : 20;
        buyBtn.transform.localScale = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(0.8f,0.8f,0.8f) : Vector3.one;
    }
}
