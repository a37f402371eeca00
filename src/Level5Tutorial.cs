/*
 * Builds the level-5 tutorial list from ten CSV rows, caching it after the first load. Row 0
 * chains to row 1, whose action starts the game through the camera controller. Row 4 shows an
 * arrow and chains to row 5, which clears it and unpauses the game. Rows 6 and 7 chain on to row
 * 8, which only closes the box. Rows 2 and 3 close the box and unpause. Tutorial progress is set
 * to FINISH in both row 6's action and row 9's.
 */
using System.Collections;
using System.Collections.Generic;

public class Level5Tutorial : LevelTutorialBase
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
                    // Calls TutorialDialogLogicNew directly, so unlike TutorialDialogLogic it
                    // skips the IsTutorialEnable check.
                    TutorialDialogLogicNew(1);
                    SoundPlayerController.m_pIns.PlaySoundByName("BigHead_", "Catch them");
                }));

                contentLst.Add(new Content(lst[1], () =>
                {
                    destroyDialog();
                    MainCameraAnimController.m_pIns.RealyStartGame();
                }));

                contentLst.Add(new Content(lst[2], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[3], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[4], () =>
                {
                    DialogManager.m_pIns.ArrowTip(new UnityEngine.Vector3(196.4f, 386.0168f, 0f), new UnityEngine.Vector3(0f, 0f, 0f), "TuturialArrow");
                    TutorialDialogLogicNew(5);
                    SoundPlayerController.m_pIns.PlaySoundByName("Host_", "Best Treasure");
                }));

                contentLst.Add(new Content(lst[5], () =>
                {
                    destroyDialog();
                    DialogManager.m_pIns.ResetArrowTip();
                    GameUIController.m_pIns.PauseGame(false);
                }));

                contentLst.Add(new Content(lst[6], () =>
                {
                    TutorialDialogLogicNew(7);
                    SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Love you");
                    // Progress becomes FINISH as soon as row 6 is passed, while rows 7 and 8 are
                    // still to be shown.
                    Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
                }));

                contentLst.Add(new Content(lst[7], () =>
                {
                    TutorialDialogLogicNew(8);
                    SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Be a man");
                }));

                contentLst.Add(new Content(lst[8], () =>
                {
                    destroyDialog();
                }));

                contentLst.Add(new Content(lst[9], () =>
                {
                    destroyDialog();
                    Singleton<TutorialControl>.Instance.SwitchTutorialProgress(TUTORIAL_STAGE.FINISH);
                }));
            }

            return contentLst;
        }
    }
    #endregion
}
