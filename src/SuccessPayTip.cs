using UnityEngine;

/// <summary>
/// "Payment succeeded" popup for a coin or candy pack: the currency, the amount got and the pack's
/// picture for its tier (0 to 3).
/// </summary>
public class SuccessPayTip : MonoBehaviour
{
    [SerializeField] private UISprite currencyIcon;
    [SerializeField] private UISprite packIcon;
    [SerializeField] private UILabel numberTxt;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        bool _gold = _type == CURRENCY_TYPE.GOLD;
        currencyIcon.spriteName = _gold ? "ICON_Gold" : "Icon_Candy";
        // Tier pictures are numbered from 1: tier 0 shows "Gold_1" or "Candy_1".
        packIcon.spriteName = (_gold ? "Gold_" : "Candy_") + (_index + 1);
        numberTxt.SetText("x" + _number);
        Show(true);
    }

    public void Invoke_CloseSuccessBuy()
    {
        popPackageLogic.Invoke_CloseSuccessBuy();
    }
}
