/*
 * Builds the opening story tutorial from six CSV rows, caching it after the first load. Rows 0, 1,
 * 3 and 4 each show the next row and play a voice line. Row 2 closes the box, sets up level 1,
 * opens the main panel and pushes the init panel. Row 5 starts the camera's game, plays the hero's
 * sound, and switches to and starts the LV_1 tutorial.
 */
using System.Collections;
using System.Collections.Generic;

public class LevelStoryTutorial : LevelTutorialBase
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
                    TutorialDialogLogic(1);
                    SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Waiting");

                }));

                contentLst.Add(new Content(lst[1], () =>
                {

                    TutorialDialogLogic(2);                    
                    SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Game Over");

                }));

                contentLst.Add(new Content(lst[2], () =>
                {
                    destroyDialog();
                    // Level 1's road and finish info are prepared, and its InitSceneType becomes
                    // the scene builder's first road, all before Invoke_StartLevelGame is called.
                    // No action in this list leads from row 2 to row 3.
                    int levelId = 1;
                    Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(levelId);
                    Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
                    SceneBuilder.m_pIns.FirstRoadType = Singleton<BoxContentManager>.Instance.GetLevelInfo(levelId).InitSceneType;
                    GameUIController.m_pIns.Invoke_StartLevelGame();
                    CharacterManager.m_pIns.HideAll();
                    MainPanelLogic.m_pIns.InitShow();
                    UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
                    UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                }));

                contentLst.Add(new Content(lst[3], () =>
                {
                    TutorialDialogLogic(4);
                    SoundPlayerController.m_pIns.PlaySoundByName("BigHead_", "Grand Prix");

                }));

                contentLst.Add(new Content(lst[4], () =>
                {
                    TutorialDialogLogic(5);
                    SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Chase");
                }));

                contentLst.Add(new Content(lst[5], () =>
                {
                    MainCameraAnimController.m_pIns.StartGameTruly();
                    destroyDialog();
                    RoleRunLogic.m_pIns.PlayHeroSound("Appear2");
                    TutorialManager.m_pIns.SwitchTutorial(TUTORIAL_STAGE.LV_1).StartTutorial();
                }));
            }

            return contentLst;
        }
    }
    #endregion
}
