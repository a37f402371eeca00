using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Extension and helper methods the scripts share.
/// </summary>
public static class ExMethod
{
    /// <summary>
    /// A time span as text: at most _partCount parts from the largest non-zero unit (days, hours,
    /// minutes, seconds), with unit words when _withUnit, else as "hh:mm:ss"-like digits.
    /// </summary>
    public static string GetTimeStr(this TimeSpan _span, int _partCount, bool _withUnit)
    {
        if (_span < TimeSpan.Zero)
            _span = TimeSpan.Zero;
        int[] values = { _span.Days, _span.Hours, _span.Minutes, _span.Seconds };
        string[] units = { "天", "小时", "分", "秒" };
        int first = 0;
        while (first < values.Length - 1 && values[first] == 0)
            first++;
        List<string> parts = new List<string>();
        for (int i = first; i < values.Length && parts.Count < _partCount; i++)
            parts.Add(_withUnit ? values[i] + units[i] : values[i].ToString("00"));
        return string.Join(_withUnit ? "" : ":", parts);
    }

    /// <summary>
    /// Whether the JSON is an object with this key (false for null, arrays and plain values).
    /// </summary>
    public static bool ContainsKey(JsonData _json, string _key)
    {
        return _json != null && _json.IsObject && _json.ContainsKey(_key);
    }

    /// <summary>
    /// The enum value of a name or a number ("Au" or "62"); anything else throws.
    /// </summary>
    public static TM Convert2EnumType<TM>(this string _str)
    {
        return (TM)Enum.Parse(typeof(TM), _str);
    }

    /// <summary>
    /// The value under the key, or _default when the key is missing.
    /// </summary>
    public static TV GetValueByKey<TK, TV>(this IDictionary<TK, TV> _map, TK _key, TV _default = default(TV))
    {
        TV _value;
        return _map.TryGetValue(_key, out _value) ? _value : _default;
    }

    /// <summary>
    /// The first key holding the value, or the key type's default when none does.
    /// </summary>
    public static TK GetKeyByValue<TK, TV>(IDictionary<TK, TV> _map, TV _value)
    {
        foreach (KeyValuePair<TK, TV> _pair in _map)
        {
            if (EqualityComparer<TV>.Default.Equals(_pair.Value, _value))
                return _pair.Key;
        }
        return default(TK);
    }

    /// <summary>
    /// Shows the value as the label's text.
    /// </summary>
    public static void SetText(this UILabel _label, object _value)
    {
        _label.text = _value == null ? string.Empty : _value.ToString();
    }

    public static void SetValue(UIProgressBar _bar, float _value)
    {
        _bar.value = _value;
    }

    /// <summary>
    /// Draws the sprite from the atlas of that type (loaded from Atlas/&lt;type&gt;); NONE takes the
    /// atlas away.
    /// </summary>
    public static void SetAtlas(this UISprite _sprite, ATLAS_TYPE _atlas)
    {
        _sprite.atlas = _atlas == ATLAS_TYPE.NONE ? null : Resources.Load<UIAtlas>("Atlas/" + _atlas);
    }

    /// <summary>
    /// Sets atlas and sprite; with _pixelPerfect the sprite also takes its own size.
    /// </summary>
    public static void SetSpriteDynamic(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, bool _pixelPerfect)
    {
        _sprite.SetAtlas(_atlas);
        _sprite.spriteName = _spriteName;
        if (_pixelPerfect)
            _sprite.MakePixelPerfect();
    }

    /// <summary>
    /// Sets atlas and sprite and scales the sprite's own size, keeping its shape, until its longer
    /// side is _size.
    /// </summary>
    public static void SetSpriteDynamicMax(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _size)
    {
        _sprite.SetSpriteDynamic(_atlas, _spriteName, true);
        scaleSprite(_sprite, (float)_size / Math.Max(_sprite.width, _sprite.height));
    }

    /// <summary>
    /// As SetSpriteDynamicMax, but the shorter side becomes _size.
    /// </summary>
    public static void SetSpriteDynamicMin(this UISprite _sprite, ATLAS_TYPE _atlas, string _spriteName, int _size)
    {
        _sprite.SetSpriteDynamic(_atlas, _spriteName, true);
        scaleSprite(_sprite, (float)_size / Math.Min(_sprite.width, _sprite.height));
    }

    private static void scaleSprite(UISprite _sprite, float _scale)
    {
        int _width = (int)Math.Round(_sprite.width * _scale), _height = (int)Math.Round(_sprite.height * _scale);
        _sprite.width = _width;
        _sprite.height = _height;
    }

    /// <summary>
    /// The suit's number, 1 (FIRST) to 5 (FIFTH).
    /// </summary>
    public static int GetSuitIndex(this CLOTH_INDEX_TYPE _suit)
    {
        return System.Numerics.BitOperations.Log2((uint)_suit) + 1;
    }
    /// <summary>
    /// The player holds at least the price. When not, the need-more-coin/candy dialog pops for the
    /// currency that is short.
    /// </summary>
    public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair _need)
    {
        if (IsCurrencyEnoughNoPop(_currencyInfoMap, _need))
            return true;
        PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(_need.CurrencyType, _need.CurrencyValue);
        return false;
    }

    /// <summary>
    /// Every part of the price is held; the dialog pops for the first part that is short.
    /// </summary>
    public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair[] _needArr)
    {
        for (int i = 0; i < _needArr.Length; i++)
        {
            if (!IsCurrencyEnough(_currencyInfoMap, _needArr[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The player holds at least the price; nothing pops.
    /// </summary>
    public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair _need)
    {
        return _currencyInfoMap[_need.CurrencyType].CurrencyValue >= _need.CurrencyValue;
    }

    public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair[] _needArr)
    {
        for (int i = 0; i < _needArr.Length; i++)
        {
            if (!IsCurrencyEnoughNoPop(_currencyInfoMap, _needArr[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// As IsCurrencyEnoughNoPop: where the caller offers its own purchase (direct billing) instead of
    /// the dialog.
    /// </summary>
    public static bool IsCurrencyEnoughForDT(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair[] _needArr)
    {
        return IsCurrencyEnoughNoPop(_currencyInfoMap, _needArr);
    }

    /// <summary>
    /// Pays the price from the player's currencies.
    /// </summary>
    public static void UseCurrency(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair _need)
    {
        _currencyInfoMap[_need.CurrencyType].UseCurrency(_need.CurrencyValue);
    }

    public static void UseCurrency(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap, CurrencyTypeValuePair[] _needArr)
    {
        for (int i = 0; i < _needArr.Length; i++)
            UseCurrency(_currencyInfoMap, _needArr[i]);
    }

    /// <summary>
    /// The game now runs on another device than the one stored ("DeviceUniqueId"); the first run
    /// stores its device.
    /// </summary>
    public static bool IsNewDeviceUniqueId
    {
        get
        {
            string _stored = LocalInfoLogic.m_pIns.GetString("DeviceUniqueId", string.Empty);
            if (_stored.Length == 0)
            {
                LocalInfoLogic.m_pIns.SetString("DeviceUniqueId", SystemInfo.deviceUniqueIdentifier);
                return false;
            }
            return _stored != SystemInfo.deviceUniqueIdentifier;
        }
    }
}
