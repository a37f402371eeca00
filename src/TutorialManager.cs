using System;
using UnityEngine;

/// <summary>
/// Scene script running the tutorial inside a run: switches the stage, starts the stage's
/// tutorial and answers the run's messages. A death in stage LV_1 opens Level1Tutorial's steps 3
/// to 5 (extend life, again, revive), one per death; in stage LV_2 it opens Level3Tutorial's
/// revive steps 0 and 1, which pause the run until tapped. A level run of stage LV_1 opens with the
/// rest of the story (steps 3 to 5), one of LV_5 with Level5Tutorial's intro (steps 0 and 1). A
/// finished level moves LV_1 on to LV_2, ends LV_2 with Level3Tutorial's chips step (on to LV_5)
/// and LV_5 with Level5Tutorial's steps 6 to 8 (FINISH).
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager m_pIns = null;

    private LevelTutorialBase curTutorial;

    private Level3Tutorial reviveTutorial;

    /// <summary>
    /// Deaths since the stage was switched.
    /// </summary>
    private int dieCount;

    void Awake()
    {
        m_pIns = this;
        GameObject _obj = new GameObject("Level3Tutorial");
        _obj.transform.parent = this.transform;
        reviveTutorial = _obj.AddComponent<Level3Tutorial>();
    }

    /// <summary>
    /// Stores the stage and makes its tutorial the current one; StartTutorial then opens it.
    /// </summary>
    public TutorialManager SwitchTutorial(TUTORIAL_STAGE _stage)
    {
        Singleton<TutorialControl>.Instance.SwitchTutorialProgress(_stage);
        curTutorial = LevelTutorialManager.m_pIns.GetCurLevelTutorial(_stage);
        dieCount = 0;
        return this;
    }

    /// <summary>
    /// Opens the current tutorial's first step and pauses the run until a step resumes it.
    /// </summary>
    public void StartTutorial()
    {
        if (curTutorial != null && curTutorial.TutorialDialogLogic(0))
        {
            GameUIController.m_pIns.PauseGame(true);
        }
    }

    public void ProcessMessage(TUTORIAL_MESSAGE _message)
    {
        switch (_message)
        {
            case TUTORIAL_MESSAGE.HERO_DIE:
                onHeroDie();
                break;
            case TUTORIAL_MESSAGE.LEVEL_START:
                onLevelStart();
                break;
            case TUTORIAL_MESSAGE.LEVEL_FINISH:
                onLevelFinish();
                break;
        }
    }

    private void onLevelStart()
    {
        if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            LevelTutorialManager.m_pIns.StoryTutorial.TutorialDialogLogic(3);
        }
        else
        {
            SwitchTutorial(TUTORIAL_STAGE.LV_5).StartTutorial();
        }
    }

    private void onLevelFinish()
    {
        TutorialControl _control = Singleton<TutorialControl>.Instance;
        if (!_control.IsTutorialEnable)
        {
            return;
        }
        switch (_control.TutorialProgress)
        {
            case TUTORIAL_STAGE.LV_1:
                SwitchTutorial(TUTORIAL_STAGE.LV_2);
                break;
            case TUTORIAL_STAGE.LV_2:
                reviveTutorial.TutorialDialogLogic(2);
                break;
            case TUTORIAL_STAGE.LV_5:
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_5).TutorialDialogLogic(6);
                break;
        }
    }

    private void onHeroDie()
    {
        TutorialControl _control = Singleton<TutorialControl>.Instance;
        if (!_control.IsTutorialEnable)
        {
            return;
        }
        if (_control.TutorialProgress == TUTORIAL_STAGE.LV_1)
        {
            LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).TutorialDialogLogic(3 + Math.Min(dieCount, 2));
        }
        else if (_control.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            if (reviveTutorial.TutorialDialogLogic(Math.Min(dieCount, 1)))
            {
                GameUIController.m_pIns.PauseGame(true);
            }
        }
        dieCount++;
    }
}
