using System;

/// <summary>
/// A currency and an amount of it: a price, or the player's holding (GameRunningData.CurrencyInfoMap).
/// Every change raises OnCurrencyNumChange with the new amount.
/// </summary>
public class CurrencyTypeValuePair
{
    public CURRENCY_TYPE CurrencyType { get; private set; }
    public int CurrencyValue { get; private set; }

    public event Action<int> OnCurrencyNumChange;

    public CurrencyTypeValuePair(CURRENCY_TYPE _type, int _value)
    {
        CurrencyType = _type;
        CurrencyValue = _value;
    }

    public void AddCurrency(int _value)
    {
        CurrencyValue += _value;
        if (OnCurrencyNumChange != null)
            OnCurrencyNumChange(CurrencyValue);
    }

    public void UseCurrency(int _value)
    {
        CurrencyValue -= _value;
        if (OnCurrencyNumChange != null)
            OnCurrencyNumChange(CurrencyValue);
    }

    public override string ToString()
    {
        return CurrencyType + ":" + CurrencyValue;
    }
}
