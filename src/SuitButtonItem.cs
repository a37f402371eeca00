/*
 * Drives one suit button in the character panel. Init reads the previewed role, the cloth data for
 * SuitIndex, whether that suit is unlocked and whether it is the suit being previewed, then sets
 * the icon, name, rate, grey tint, frame, tag and caption from those two flags. A click dresses
 * either this suit or, when it is already the previewed one, the FIRST suit, then refreshes the
 * suit buttons, the model preview and the upgrade counter. The click reads the flags and role
 * cached by the last Init, so Init must run before any click.
 */
using UnityEngine;

public class SuitButtonItem : MonoBehaviour
{
    #region UISprite
    [SerializeField]
    private UISprite rateSpr;
    [SerializeField]
    private UISprite tagSpr;
    [SerializeField]
    private UISprite suitSpr;
    [SerializeField]
    private UILabel suitName;
    [SerializeField]
    private UISprite descSpr;
    [SerializeField]
    private UISprite frameSpr;
    [SerializeField]
    private Animation frameAnim;
    [SerializeField]
    private UISprite maskSpr;
    #endregion
    /// <summary>
    /// Must be set before Init, which looks up the cloth data and unlock state by this value.
    /// </summary>
    public CLOTH_INDEX_TYPE SuitIndex;
    private int preSeeRoleType;
    private bool haveThisSuit;
    private bool isPreviewThisSuit;
    /// <summary>
    /// Caches the role from CharacterPanelLogic and both flags; the button goes stale until Init
    /// runs again after the role or suit state changes.
    /// </summary>
    public void Init()
    {    
        preSeeRoleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        Cloth cloth=Singleton<ClothInfo>.Instance.GetClothInfo(preSeeRoleType,SuitIndex);
        isPreviewThisSuit=(Singleton<SuitManager>.Instance.PreviewSuit(preSeeRoleType)==SuitIndex);
        suitSpr.spriteName = cloth.ClothType.ToString();
        suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        suitSpr.MakePixelPerfect();
        // The sprite is first sized to its native pixels, then capped. A width of 66 or more
        // becomes 65 with height following width; then a height of 75 or more becomes 74 with
        // width following. E.g. native 100x120: width 65 pulls height to 78, which is still 75 or
        // more, so height is set to 74 and width shrinks with it.
        if (suitSpr.width >=66)
        {
            suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            suitSpr.width = 65;
        }
        if (suitSpr.height >= 75) 
        {
            suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            suitSpr.height = 74;
        }
        suitName.SetText(cloth.ClothName);
        rateSpr.spriteName = cloth.ClothStart.GetSuitRateSpr();
        haveThisSuit= Singleton<SuitManager>.Instance.SuitIsUnlock(preSeeRoleType,SuitIndex);
        // Locked suits get a half-grey tint on icon, frame and mask; owned suits keep white.
        suitSpr.color =haveThisSuit? Color.white : new Color(0.5f,0.5f,0.5f);
        frameSpr.color =haveThisSuit? Color.white : new Color(0.5f,0.5f,0.5f);
        maskSpr.color =haveThisSuit? Color.white :new Color(0.5f,0.5f,0.5f);
        // The previewed suit gets the arrow frame, a playing frame animation and a frame 83 wide
        // instead of 75.
        frameSpr.spriteName =isPreviewThisSuit? "Icon_Arrow circle":"Icon_Yellow circle";
        if (isPreviewThisSuit)
        {
            frameAnim.Play();
        }
        else
        {
            frameAnim.Stop(); 
        }
        frameSpr.width = isPreviewThisSuit ? 83 : 75;
        // The tag shows only on the previewed suit: the on icon when owned, the try icon when not.
        tagSpr.gameObject.SetActive(isPreviewThisSuit);
        if (isPreviewThisSuit)
        {
            tagSpr.spriteName = haveThisSuit ? "Icon_On" : "Icon_Try";
        }
        // Four captions from two flags: owned and previewed is take off, owned only is change,
        // previewed but locked is cancel, neither is try.
        if (haveThisSuit)
        {
            descSpr.spriteName =isPreviewThisSuit? "Text_TakeOff":"Text_Change";
        }
        else
        {
            descSpr.spriteName = isPreviewThisSuit ? "Text_Cancel" : "Text_Tryt";
        }
    }

    /// <summary>
    /// Clicks are ignored while the tutorial runs.
    /// </summary>
    public void Invoke_ClickSuitBtn()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
            return;
        }
        // While some role is being unlocked (anything but -1) outside the character panel, that
        // role replaces the one cached by Init.
        int _uIRole = MainPanelLogic.m_pIns.GetCurUnlockRole();
        if (_uIRole != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL) {
            preSeeRoleType = _uIRole;
        }
        
        CLOTH_INDEX_TYPE _suitType;
        // Clicking the previewed suit reverts to FIRST, acting as take off or cancel; any other
        // suit is dressed and plays the model's special effect.
        if (isPreviewThisSuit)
        {
            _suitType = CLOTH_INDEX_TYPE.FIRST;
        }
        else
        {
            _suitType = SuitIndex;
            RoleModel.m_pIns.ShowSpecialEffect();
        }
        SuitPreviewLogic.m_pIns.DressThisSuit(preSeeRoleType, _suitType);
        SuitPreviewLogic.m_pIns.UpdateSuitButton();
        CharacterManager.m_pIns.UpdatePreviewSee();
        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    }
}
