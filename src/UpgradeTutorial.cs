using System;
using UnityEngine;

/// <summary>
/// The forced menu part of stage LV_2: after level 1 the player is led from the init panel into
/// the character panel (Level2Tutorial step 4, upgrade the hero), then to the power-ups (step 5),
/// through upgrading the magnet and the plane (step 6) and back to the start button (step 7).
/// </summary>
public class UpgradeTutorial
{
    private UpgradeTutorial()
    {
    }

    /// <summary>
    /// Set when stage LV_5 begins: the next run must use an item.
    /// </summary>
    public bool IsForceUseItem { get; set; }

    /// <summary>
    /// True once the magnet has been upgraded in step 6.
    /// </summary>
    public bool ICPMagnetTutorialTipState { get; set; }

    private bool ibPlaneTutorialTipState;
    /// <summary>
    /// True while the plane upgrade is awaited in step 6. Going off after the magnet ends the
    /// upgrade steps, and step 7 then leads to the start button.
    /// </summary>
    public bool IBPlaneTutorialTipState
    {
        get { return ibPlaneTutorialTipState; }
        set
        {
            bool _planeDone = ibPlaneTutorialTipState && !value && ICPMagnetTutorialTipState;
            ibPlaneTutorialTipState = value;
            if (_planeDone && inForceTutorial(6))
            {
                lv2Tutorial.TutorialDialogLogic(7);
            }
        }
    }

    private LevelTutorialBase lv2Tutorial
    {
        get { return LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2); }
    }

    /// <summary>
    /// Whether the LV_2 tutorial is running and shows step _index.
    /// </summary>
    private bool inForceTutorial(int _index)
    {
        return Singleton<TutorialControl>.Instance.IsTutorialEnable
            && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && lv2Tutorial.DialogIndex == _index;
    }

    /// <summary>
    /// Outside the tutorial the character panel opens straight away. In it the finger on the
    /// button is taken down first; in stage LV_1 the story opens instead and leads into level 1;
    /// in LV_2 (after level 1) step 4 points at the upgrade button once the panel is open.
    /// </summary>
    public void CharacterPanelTutorial(GameObject _finger, Action _enterCharacterPanel)
    {
        TutorialControl _control = Singleton<TutorialControl>.Instance;
        if (!_control.IsTutorialEnable)
        {
            _enterCharacterPanel();
            return;
        }
        _finger.SetActive(false);
        if (_control.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            LevelTutorialManager.m_pIns.StoryTutorial.TutorialDialogLogic(0);
            return;
        }
        _enterCharacterPanel();
        if (_control.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            lv2Tutorial.TutorialDialogLogic(4);
        }
    }

    /// <summary>
    /// The upgrade panel was opened from step 4: step 5 points at the power-ups next.
    /// </summary>
    public void UpgradeRoleTutorial()
    {
        if (inForceTutorial(4))
        {
            lv2Tutorial.TutorialDialogLogic(5);
        }
    }

    /// <summary>
    /// The power-ups panel was opened from step 5: step 6 leads through the item upgrades.
    /// </summary>
    public void CharacterPowerUpTutorial()
    {
        if (inForceTutorial(5))
        {
            lv2Tutorial.TutorialDialogLogic(6);
        }
    }

    /// <summary>
    /// Ends the forced steps: the dialogue, finger and arrow go. With _endTutorial the whole
    /// tutorial ends as well.
    /// </summary>
    public void FinishForceTutorial(bool _endTutorial)
    {
        lv2Tutorial.Reset();
        DialogManager.m_pIns.ResetForceClick();
        DialogManager.m_pIns.ResetArrowTip();
        ibPlaneTutorialTipState = false;
        if (_endTutorial)
        {
            Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
        }
    }
}
