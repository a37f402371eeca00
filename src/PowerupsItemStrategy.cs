/*
 * On each enable, resizes and moves four widgets by GameRunningInfo's EnableMM flag. When the flag
 * is set, both labels grow and move apart: candyItemRmb goes to x -50 instead of -35, and
 * candyItemRmbNumber goes to x 9.5 instead of 6.8. The buyWordSpr sprite shrinks to 50×24, and
 * costBG grows to 130×35.
 */
using UnityEngine;

public class PowerupsItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel candyItemRmb;

    [SerializeField]
    UILabel candyItemRmbNumber;

    [SerializeField]
    UISprite buyWordSpr;

    [SerializeField]
    UISprite costBG;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        candyItemRmb.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 30 : 20;
        candyItemRmb.transform.localPosition = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(-50, -3f) : new Vector3(-35, -2.6f);
        candyItemRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 23 : 15;
        candyItemRmbNumber.transform.localPosition = Singleton<GameRunningInfo>.Instance.EnableMM ? new Vector3(9.5f,2f) : new Vector3(6.8f,0);
        buyWordSpr.width = Singleton<GameRunningInfo>.Instance.EnableMM ? 50 : 58;
        buyWordSpr.height = Singleton<GameRunningInfo>.Instance.EnableMM ? 24 : 28;
        costBG.width = Singleton<GameRunningInfo>.Instance.EnableMM ? 130 : 110;
        costBG.height = Singleton<GameRunningInfo>.Instance.EnableMM ? 35 : 25;
    }
}
