/*
 * Pools weapons by WeaponType. GetWeapon reuses a collected weapon or instantiates the matching
 * prefab, and CollectWeapon stores one back and deactivates it, immediately or after a delay. The
 * manager survives scene loads. The pool map is created only in Start, so calls made before then
 * find weaponMap null.
 */
using System.Collections.Generic;
using UnityEngine;

class WeaponManager : MonoBehaviour
{
    public List<GameObject> PrefabLst;
    IDictionary<WeaponType, IList<Weapon>> weaponMap;

    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }
	
    void Start()
    {
        init();
    }

    void init()
    {
        weaponMap = new Dictionary<WeaponType, IList<Weapon>>();
    }

    /// <summary>
    /// Compares against HeroType.Panada as an int: 1 for that hero, 0 for any other.
    /// </summary>
    public int GetAdditionalWeapon(int _herotype)
    {
        if (_herotype == HeroType.Panada)
            return 1;
        return 0;
    }
	
    public Weapon GetWeapon(WeaponType _weaponType)
    {
        // PrefabLst must be ordered so each prefab's index equals its WeaponType value. The prefab
        // is read even when a pooled weapon ends up being used.
        GameObject prefab = PrefabLst[(int)_weaponType];
        Weapon weapon = null;
        
        if(weaponMap.ContainsKey(_weaponType) && weaponMap[_weaponType] != null && weaponMap[_weaponType].Count > 0) 
        {
            // Takes the oldest collected weapon first.
            weapon = weaponMap[_weaponType][0];
            weaponMap[_weaponType].RemoveAt(0);
        }

        if (weapon == null)
        {
            // A new weapon is created only when the list for that type is missing or empty.
            weapon = (Instantiate(prefab, Vector3.zero, prefab.transform.localRotation) as GameObject).GetComponent<Weapon>();
        }

        return weapon;
    }

    /// <summary>
    /// Nothing checks for repeats, so collecting the same weapon twice puts it in the list twice.
    /// </summary>
    public void CollectWeapon(Weapon _weapon)
    {
        if (!weaponMap.ContainsKey(_weapon.WeaponType))
        {
            IList<Weapon> list = new List<Weapon>();
            list.Add(_weapon);
            weaponMap.Add(_weapon.WeaponType, list);
        }
        else
        {
            weaponMap[_weapon.WeaponType].Add(_weapon);
        }
        _weapon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reset runs inside the delayed call, just before the weapon is pooled.
    /// </summary>
    public void CollectWeapon(Weapon _weapon, float _timeDelay)
    {
        Singleton<InvokeManager>.Instance.Invoke(_timeDelay, delegate()
        {
            _weapon.Reset();
            CollectWeapon(_weapon);
        });
    }
    
    public static WeaponManager m_pIns = null;
}
