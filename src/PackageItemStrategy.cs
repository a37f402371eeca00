/*
 * On each enable, adjusts packageItemRmbNumber, buyPacWord and the buyPacBtn sprite by
 * GameRunningInfo's EnableMM flag. When it is set, the number grows from 23 to 26, the word
 * shrinks from 27 to 22, and the sprite goes from 100×44 to 80×35.
 */
using UnityEngine;

public class PackageItemStrategy : MonoBehaviour
{
    [SerializeField]
    UILabel packageItemRmbNumber;

    [SerializeField]
    UILabel buyPacWord;

    [SerializeField]
    UISprite buyPacBtn;

    void OnEnable()
    {
        checkRMBSize();
    }

    void checkRMBSize()
    {
        packageItemRmbNumber.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 26 : 23;
        buyPacWord.fontSize = Singleton<GameRunningInfo>.Instance.EnableMM ? 22 : 27;
        buyPacBtn.width = Singleton<GameRunningInfo>.Instance.EnableMM ? 80 : 100;
        buyPacBtn.height = Singleton<GameRunningInfo>.Instance.EnableMM ? 35 : 44;
    }
}
