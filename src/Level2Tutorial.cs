/*
 * Builds the level-2 tutorial dialog list from eight CSV rows, caching it after the first read.
 * Only row 2 chains to another dialog: row 3, whose action closes the box and unpauses the game.
 * The other rows close the box and then show a finger hint, set TutorialAttack's AtkTutorialFlag,
 * or lock the power-ups scroll bar before the hint.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class Level2Tutorial : LevelTutorialBase
{
    #region 单件教程独立代码

    static Action dw;

    #endregion

    #region 接口方法
    public override List<Content> ContentLst
    {
        get
        {
            if (null == contentLst)
            {
                IList<TutorialDialogContent> lst = CSVTools.LoadAndAnalyse<TutorialDialogContent>("CSV/" + contentFileName);

                contentLst = new List<Content>();

                contentLst.Add(new Content(lst[0], () => 
                {
                    //本地交互
                    destroyDialog();
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(30, 440), "FingerAnim");   
                }));

                contentLst.Add(new Content(lst[1], () => 
                {
                    destroyDialog();
                    TutorialAttack.AtkTutorialFlag = true;
                }));

                contentLst.Add(new Content(lst[2], () =>
                {
                    //本地交互
                    TutorialDialogLogic(3);
                    SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Prop");              
                }));

                contentLst.Add(new Content(lst[3], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[4], () =>
                {
                    destroyDialog();
                    //续命
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(-170, 985), "FingerAnim_3", () => 
                    {
                        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
                        {
                            DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(-170, 985), "FingerAnim");
                            DialogManager.m_pIns.ArrowTip(new UnityEngine.Vector3(-119, 825), new UnityEngine.Vector3(0, 0, -146), "TuturialArrow");
                        }
                    });
                    
                }));

                contentLst.Add(new Content(lst[5], () =>
                {
                    destroyDialog();
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(150, 580), "FingerAnim");
                }));

                contentLst.Add(new Content(lst[6], () =>
                {
                    destroyDialog();
                    //无法点击, 由外部强制点击
                    PowerupsPanelLogic.m_pIns.BanScrollBar();
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(160, 845), "FingerAnim");
                }));

                contentLst.Add(new Content(lst[7], () =>
                {
                    destroyDialog();
                    DialogManager.m_pIns.ForceClick(new UnityEngine.Vector3(30, 260), "FingerAnim");
                }));
            }

            return contentLst;
        }
    }
    #endregion
}
