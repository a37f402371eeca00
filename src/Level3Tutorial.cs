/*
 * Builds the three-row level-3 tutorial list, caching it after the first load. Rows 0 and 1 each
 * close the box, clear both the finger and arrow hints, and unpause the game. Row 2 closes the
 * box, moves tutorial progress to LV_5 and sets UpgradeTutorial's IsForceUseItem flag.
 */
using System.Collections;
using System.Collections.Generic;

public class Level3Tutorial : LevelTutorialBase
{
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
                    destroyDialog();
                    //续命
                    DialogManager.m_pIns.ResetForceClick();
                    DialogManager.m_pIns.ResetArrowTip();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[1], () =>
                {
                    destroyDialog();
                    //复活
                    DialogManager.m_pIns.ResetForceClick();
                    DialogManager.m_pIns.ResetArrowTip();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[2], () =>
                {
                    destroyDialog();
                    //碎片
                    Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.LV_5);
                    Singleton<UpgradeTutorial>.Instance.IsForceUseItem = true;
                }));
            }

            return contentLst;
        }
    }
    #endregion
}
