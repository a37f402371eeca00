/*
 * Keeps each role's suit state as flag sets in a HeroSuit made on first lookup, and answers which
 * suits are unlocked, worn and previewed. A suit counts as unlocked when all its bits are in the
 * role's AllClothInfo. Unlocking goes through UnlockOneSuit, which updates the HeroSuit, shows a
 * success tip made on first use, and sends analytics. Chip types map to a role through cloth data
 * and to a suit slot through a fixed table. The constructor is private; callers use
 * Singleton<SuitManager>.Instance.
 */
using System.Collections.Generic;

public class SuitManager
{
    /// <summary>
    /// Hero suit map.
    /// 服装包括角色的初始服装和可以解锁的服装
    /// 角色的初始服装，在本地信息里为零，在数据结构中为FIRST
    /// 服装包括两个属性，一是全部衣服信息（包括初始）suitAll
    /// 包括角色的当前服装信息，就是该角色脱下衣服后能使用的服装 suitCanUse
    /// </summary>
    private IDictionary<int, HeroSuit> heroSuitMap;
    private SuitManager()
    {
        heroSuitMap = new Dictionary<int, HeroSuit>();
    }
    /// <summary>
    /// Adds a HeroSuit for an unseen role on first call, so the indexer below never misses.
    /// </summary>
    public HeroSuit GetHeroSuitInfo(int _hero)
    {
        if(!heroSuitMap.ContainsKey(_hero)){
            heroSuitMap.Add(_hero, new HeroSuit(_hero));
        }
        return heroSuitMap[_hero];
    }
    #region 衣服的穿戴和解锁
    private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;
    /// <summary>
    /// Made on first get and hidden at once.
    /// </summary>
    private ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
                _exchangeClothSuccessTipObj.Show(false);
            }

            return _exchangeClothSuccessTipObj;
        }
    }
 
    /// <summary>
    /// True only when every bit of _type is set in AllClothInfo; e.g. with AllClothInfo =
    /// FIRST|SECOND, SECOND is unlocked and THIRD is not.
    /// </summary>
    public bool SuitIsUnlock(int _role, CLOTH_INDEX_TYPE _type)
    {
        return (GetHeroSuitInfo(_role).AllClothInfo & _type) == _type;
    }
    /// <summary>
    /// While the success tip is already up, the unlock (and the dress, unless _isDress) is applied
    /// now and the call is queued by callback, to run again when the tip closes. Analytics still
    /// fire on both paths. With _isDress set, the outfit worn before is put back on after unlocking.
    /// </summary>
    public void UnlockOneSuit(int _role, CLOTH_INDEX_TYPE _type, bool _isDress = false)
    {
        // While the tip is up, the state change happens now but the call is queued on the tip
        // instead of showing it again.
        if (exchangeClothSuccessTipObj.IsInited)
        {
            CLOTH_INDEX_TYPE _curDress = GetHeroSuitInfo(_role).NowDressSuit();
            GetHeroSuitInfo(_role).UnlockOneSuit(_type).DressOneSuit(_isDress ? _curDress : _type);
            exchangeClothSuccessTipObj.RegistCallback(_role, _type, _isDress, UnlockOneSuit);
            return;
        }
        else
        {
            // The worn suit is saved before the new one is dressed so _isDress can put it back.
            CLOTH_INDEX_TYPE _curDress = GetHeroSuitInfo(_role).NowDressSuit();
            GetHeroSuitInfo(_role).UnlockOneSuit(_type).DressOneSuit(_type);
            if (_isDress)
            {
                GetHeroSuitInfo(_role).DressOneSuit(_curDress);
            }
            // No tip on the open-box panel.
            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.OPENBOX_PANEL)
            {
                exchangeClothSuccessTipObj.InitAndShow(_role, _type);
            }               

            //如果是买了curMaxLevel的情况
            if (GameRunningData.m_pIns.IsFullLevelForEver && 
                LocalInfoLogic.m_pIns.GetInt(_role + "BuyMaxLevel", 0) == 1)
            {
                // Runs only when full level is on for good and this role was bought to max level.
                // CurHeroType is set before CurHeroInfo is read, then HP is raised to the true max
                // level.
                int _trueMaxLevel = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(_role);
                GameRunningData.m_pIns.CurHeroType = _role;
                GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj
                    .UpdateAndSavePropertyToFull(GameLogicNew.RoleLogicNew.RolePropertyType.HP, _trueMaxLevel);
                CharacterManager.m_pIns.UpdatePreviewSee();
            }            
        }




        #region 统计
        // Needs SuitCharacterPanel.m_pInstance and the role in its name map.
        string _curRoleAndSuitName = SuitCharacterPanel.m_pInstance.RoleNameMap[_role] + "的" + Singleton<ClothInfo>.Instance.GetClothInfo(_role, _type).ClothName;

        Singleton<CollectManager>.Instance.CommonEvent(CollectType.BuyNewClotheEvent, _curRoleAndSuitName, "UnlockCloth");
        Singleton<CollectManager>.Instance.OnSelfItem("13", _curRoleAndSuitName);

        Singleton<CollectManager>.Instance.CommonEvent(CollectType.SuitUnlockSuccess, _curRoleAndSuitName);
        #endregion

        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    }
    /// <summary>
    /// Dresses the one suit.
    /// </summary>
    /// <param name="_type">Type.</param>
    public void DressOneSuit(int _role, CLOTH_INDEX_TYPE _type)
    {
        GetHeroSuitInfo(_role).DressOneSuit(_type);
    }
    #endregion
    #region 试穿当前服装
    /// <summary>
    /// Returns the previewed suit. If worn and owned sets are equal, that set; if the worn value is
    /// a single suit, that suit; otherwise the worn bits not owned.
    /// </summary>
    public CLOTH_INDEX_TYPE PreviewSuit(int _role)
    {
        HeroSuit _curHeroSuit =GetHeroSuitInfo(_role);
        if (_curHeroSuit.CurClothInfo == _curHeroSuit.AllClothInfo)
        {
            return _curHeroSuit.CurClothInfo;
        }
        if (_curHeroSuit.CurClothInfo==CLOTH_INDEX_TYPE.FIRST||
            _curHeroSuit.CurClothInfo==CLOTH_INDEX_TYPE.SECOND||
            _curHeroSuit.CurClothInfo==CLOTH_INDEX_TYPE.THIRD||
            _curHeroSuit.CurClothInfo==CLOTH_INDEX_TYPE.FOURTH||
            _curHeroSuit.CurClothInfo==CLOTH_INDEX_TYPE.FIFTH)
        {
            return _curHeroSuit.CurClothInfo;
        }
        // (Cur ^ All) & Cur keeps the bits of Cur missing from All; e.g. Cur = SECOND|FOURTH with
        // All = FIRST|SECOND|THIRD gives FOURTH.
        return (_curHeroSuit.CurClothInfo ^ _curHeroSuit.AllClothInfo) & _curHeroSuit.CurClothInfo;
    }
    public int PreviewSuitIndex(int _role)
    {
        return PreviewSuit(_role).GetSuitIndex();
    }
    #endregion
    #region 获取角色当前穿的衣服
    public CLOTH_INDEX_TYPE NowDressSuit(int _role){
        return GetHeroSuitInfo(_role).NowDressSuit();
    }
    public int NowDressSuitIndex(int _role)
    {
        return GetHeroSuitInfo(_role).NowDressSuit().GetSuitIndex();
    }
    #endregion

    #region
    /// <summary>
    /// Suits the is unlock.
    /// </summary>
    /// <returns><c>true</c>, if is unlock was suited, <c>false</c> otherwise.</returns>
    /// <param name="_clothType">Suit chip.</param>
    public bool SuitIsUnlock(ChipType _clothType)
    {
        // Resolves the chip to its role and suit slot; a chip missing from chipSuitMap throws
        // KeyNotFoundException.
        return SuitIsUnlock(GetRoleTypeBySuitType(_clothType), chipSuitMap[_clothType]);
    }
    /// <summary>
    /// Gets the type of the role type by suit.
    /// </summary>
    /// <returns>The role type by suit type.</returns>
    /// <param name="_clothType">Suit type.</param>
    public int GetRoleTypeBySuitType(ChipType _clothType)
    {
        // The role is found from the role name in the cloth data.
        return GameLogicNew.RoleLogicNew.HeroType.GetTypeByName(Singleton<ClothInfo>.Instance.GetClothInfo(_clothType).RoleTypeName);
    }
    /// <summary>
    /// Chip to suit slot: B chips give SECOND, A give THIRD, S give FOURTH, and the single SS chip
    /// gives FIFTH.
    /// </summary>
    private static IDictionary<ChipType, CLOTH_INDEX_TYPE> chipSuitMap = new Dictionary<ChipType, CLOTH_INDEX_TYPE>() {
        #region 脱下 或 返回默认服装
        { ChipType.SonCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.MotherCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.BHFatherCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.SuagrCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.XiaoMingCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.MeiXianCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.IronFaceManCloth_B, CLOTH_INDEX_TYPE.SECOND },
        { ChipType.PandaCloth_B, CLOTH_INDEX_TYPE.SECOND },
        #endregion
        #region  S服装
        { ChipType.SonCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.MotherCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.BHFatherCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.SuagrCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.XiaoMingCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.MeiXianCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.IronFaceManCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        { ChipType.PandaCloth_S, CLOTH_INDEX_TYPE.FOURTH },
        #endregion
        #region IronFaceManCloth_SS
        { ChipType.IronFaceManCloth_SS, CLOTH_INDEX_TYPE.FIFTH },
        #endregion
        #region A服装
        { ChipType.SonCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.MotherCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.BHFatherCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.SuagrCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.XiaoMingCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.MeiXianCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.IronFaceManCloth_A, CLOTH_INDEX_TYPE.THIRD },
        { ChipType.PandaCloth_A, CLOTH_INDEX_TYPE.THIRD },
        #endregion
    };
    /// <summary>
    /// Maps the chip to its role and slot, then takes the usual UnlockOneSuit path.
    /// </summary>
    public void UnlockRoleOneSuit(ChipType _clothType, bool _isDress = false)
    {
        int _roleType = GetRoleTypeBySuitType(_clothType);
        UnlockOneSuit(_roleType, chipSuitMap[_clothType], _isDress);
    }
    public CLOTH_INDEX_TYPE GetClothIndexType(ChipType _clothChip)
    {
        return chipSuitMap[_clothChip];
    }
    #endregion
    /// <summary>
    /// Checks each integer role from BHSon through Panada inclusive and returns true at the first
    /// with FOURTH unlocked.
    /// </summary>
    public bool HasOneSCloth()
    {
        for (int _role = GameLogicNew.RoleLogicNew.HeroType.BHSon;
            _role <= GameLogicNew.RoleLogicNew.HeroType.Panada; _role++) {
            if (SuitIsUnlock(_role, CLOTH_INDEX_TYPE.FOURTH)) {
                return true;
            }
        }
        return false;
    }
}
