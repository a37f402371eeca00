/*
 * Shows the role-unlocked popup and applies any suit that comes with the unlock. HandRoleSucesss
 * selects the role's icon and name, then unlockCloth dresses the running model and, on the
 * character panel, the preview. The fifth suit is dressed for one specific hero type. The fourth
 * suit is unlocked and dressed when the caller passes _sCloth.
 */
using UnityEngine;
using GameLogicNew;

public class UnlockSuccessTip : MonoBehaviour 
{
    [SerializeField]
    public GameObject[] unlockRoleIconArr;
    [SerializeField]
    public UILabel unlockRoleNameTxt;

    private bool giveAwaySCloth = false;

    public void HandRoleSucesss(int _index, string _roleName, bool _sCloth = false)
    {
        this.giveAwaySCloth = _sCloth;
        // _index is 1-based, so index 1 shows the first icon. A value of 0 or one past the array
        // length throws.
        for(int i=0;i<unlockRoleIconArr.Length;++i) this.unlockRoleIconArr[i].SetActive(false);
        this.unlockRoleIconArr[_index - 1].SetActive(true);
        this.unlockRoleNameTxt.SetText(_roleName);
        this.gameObject.SetActive(true);
        this.unlockCloth(_index);
    }

    private void unlockCloth(int _index)
    {
        if (_index == RoleLogicNew.HeroType.IronFaceMan)
        {
            // The fifth suit is dressed on the running model only if it is still locked, the main
            // panel is not open and that hero is the current one. This branch does not unlock the
            // suit itself.
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(RoleLogicNew.HeroType.IronFaceMan, CLOTH_INDEX_TYPE.FIFTH) &&
                UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL &&
                GameRunningData.m_pIns.CurHeroType == RoleLogicNew.HeroType.IronFaceMan)
            {
                RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(CLOTH_INDEX_TYPE.FIFTH, false, true);
                RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
            }

            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
            {
                SuitPreviewLogic.m_pIns.DressThisSuit(RoleLogicNew.HeroType.IronFaceMan, CLOTH_INDEX_TYPE.FIFTH);
                SuitPreviewLogic.m_pIns.UpdateSuitButton();
                CharacterManager.m_pIns.UpdatePreviewSee();
                CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            }
        }
        // giveAwaySCloth comes from the last HandRoleSucesss call and is cleared only after a
        // successful unlock here.
        if (this.giveAwaySCloth)
        {
            if (!Singleton<SuitManager>.Instance.SuitIsUnlock(_index, CLOTH_INDEX_TYPE.FOURTH))
            {
                Singleton<SuitManager>.Instance.UnlockOneSuit(_index, CLOTH_INDEX_TYPE.FOURTH);
                // The running model changes only outside the main panel. The preview update below
                // runs whether or not the suit was just unlocked.
                if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL)
                {
                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(CLOTH_INDEX_TYPE.FOURTH, false, true);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
                }
                this.giveAwaySCloth = false;
            }

            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
            {
                SuitPreviewLogic.m_pIns.DressThisSuit(_index, CLOTH_INDEX_TYPE.FOURTH);
                SuitPreviewLogic.m_pIns.UpdateSuitButton();
                CharacterManager.m_pIns.UpdatePreviewSee();
                CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            }
        }
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        PopPackageLogic.m_pIns.Invoke_CloseHandRoleSucesssPanel();
        this.gameObject.SetActive(false);
    }
}
