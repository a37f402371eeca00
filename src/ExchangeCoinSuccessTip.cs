using UnityEngine;

/// <summary>
/// "Candy exchanged for coins" popup: the coins got and the tier's picture (tiers 0 to 3).
/// </summary>
public class ExchangeCoinSuccessTip : MonoBehaviour
{
    [SerializeField] private UISprite packIcon;
    [SerializeField] private UILabel coinTxt;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void ExchangeSuccess(int _index, int _coins)
    {
        // Tier pictures are numbered from 1, as on the success-pay tip.
        packIcon.spriteName = "Gold_" + (_index + 1);
        coinTxt.SetText("x" + _coins);
        gameObject.SetActive(true);
    }

    public void Invoke_CloseExchangeSuccessPanel()
    {
        gameObject.SetActive(false);
        popPackageLogic.Invoke_CloseExchangeSuccessPanel();
    }
}
