/*
 * Routes storage through PlayerPrefs via the instance that Awake sets, so callers can use m_pIns
 * only once this object has awoken. Every setter and DeleteKey calls PlayerPrefs.Save straight
 * away, so each write reaches disk at once, at the cost of one save per call.
 */
using UnityEngine;

/// <summary>
/// Scene script through which every stored value goes; values are kept in PlayerPrefs.
/// </summary>
public class LocalInfoLogic : MonoBehaviour
{
    public static LocalInfoLogic m_pIns;

    void Awake()
    {
        m_pIns = this;
    }

    public int GetInt(string _key, int _default = 0)
    {
        return PlayerPrefs.GetInt(_key, _default);
    }

    public void SetInt(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
        PlayerPrefs.Save();
    }

    public string GetString(string _key, string _default)
    {
        return PlayerPrefs.GetString(_key, _default);
    }

    public void SetString(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
        PlayerPrefs.Save();
    }

    // Booleans are stored as 1 and 0.
    public bool GetBool(string _key, bool _default)
    {
        // Any stored value other than 1, such as 2, reads as false.
        return PlayerPrefs.GetInt(_key, _default ? 1 : 0) == 1;
    }

    public void SetBool(string _key, bool _value)
    {
        SetInt(_key, _value ? 1 : 0);
    }

    public void DeleteKey(string _key)
    {
        PlayerPrefs.DeleteKey(_key);
        PlayerPrefs.Save();
    }
}
