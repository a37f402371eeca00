/*
 * Builds the level-1 tutorial dialog list from the CSV named by contentFileName. Each of rows 0 to
 * 5 is paired with the action that runs when the player clicks past it. Rows 0 and 1 each place a
 * hint arrow, show the next row through TutorialDialogLogic and play a voice line, so rows 0 to 2
 * form a chain. Row 2 closes the box, clears the arrow and unpauses the game. Rows 3 to 5 close
 * the box and show the finger hint at fixed positions, and no action in this list leads to them.
 * The list is built once and cached in contentLst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level1Tutorial : LevelTutorialBase
{
    #region 接口方法
    public override List<Content> ContentLst
    {
        get
        {
            if (null == contentLst)
            {
                // The CSV must hold at least six rows. Each Content takes its role, side, text and
                // y position from one row.
                IList<TutorialDialogContent> lst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);
                contentLst = new List<Content>();
                //本地交互
                contentLst.Add(new Content(lst[0], () => 
                {
                    DialogManager.m_pIns.ArrowTip(new UnityEngine.Vector3(-65.49377f, 423.0072f, 0f), new UnityEngine.Vector3(0f, 0f, 0f), "TuturialArrow");
                    TutorialDialogLogic(1);
                    SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Goal detail");
                }));
                //本地交互
                contentLst.Add(new Content(lst[1], () => 
                {
                    DialogManager.m_pIns.ArrowTip(new UnityEngine.Vector3(61.50818f, 378, 0f), new UnityEngine.Vector3(0f, 0f, 0f), "TuturialArrow");
                    TutorialDialogLogic(2);
                    SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "3Stars goal");
                }));
                contentLst.Add(new Content(lst[2], () =>
                {
                    destroyDialog();
                    DialogManager.m_pIns.ResetArrowTip();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[3], () =>
                {
                    destroyDialog();
                    //续命
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(120, 295), "FingerAnim");
                }));

                contentLst.Add(new Content(lst[4], () =>
                {
                    destroyDialog();
                    //续命
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(-140, 270), "FingerAnim");
                }));

                contentLst.Add(new Content(lst[5], () =>
                {
                    destroyDialog();
                    //复活
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(120, 445), "FingerAnim");
                }));
            }

            return contentLst;
        }
    }

    /// <summary>
    /// Shows the row only while tutorial progress is LV_1, and the base method also requires the
    /// tutorial to be enabled. Returns whether the dialog was shown.
    /// </summary>
    public override bool TutorialDialogLogic(int _index = -1)
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            return base.TutorialDialogLogic(_index);
        }
        return false;
    }
    #endregion
}
