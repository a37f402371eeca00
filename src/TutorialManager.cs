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
/// In a run of stage LV_2 the first chest monster pauses the run for Level2Tutorial's step 0, whose
/// finger waits for a tap (step 1, closed by TutorialAttack's kick); the first monster shot down
/// after that pauses the run for the prop steps 2 and 3. In stage LV_5 the first monster
/// pauses the run for Level5Tutorial's step 2, its escape for step 3 and its fall for the treasure
/// steps 4 and 5.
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
        if (curTutorial != null)
        {
            pauseFor(curTutorial, 0);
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
            default:
                onRunEvent(_message);
                break;
        }
    }

    private void onRunEvent(TUTORIAL_MESSAGE _message)
    {
        TutorialControl _control = Singleton<TutorialControl>.Instance;
        LevelTutorialBase _tutorial = LevelTutorialManager.m_pIns.GetCurLevelTutorial(_control.TutorialProgress);
        if (!_control.IsTutorialEnable || _tutorial == null)
        {
            return;
        }
        if (_control.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            if (_message == TUTORIAL_MESSAGE.MONSTER_APPEAR && !TutorialAttack.AtkTutorialFlag)
            {
                pauseFor(_tutorial, 0);
            }
            else if (_message == TUTORIAL_MESSAGE.TAP && _tutorial.DialogIndex == 0 && DialogManager.m_pIns.IsFingerAnimShow)
            {
                DialogManager.m_pIns.ResetForceClick();
                _tutorial.TutorialDialogLogic(1);
            }
            else if (_message == TUTORIAL_MESSAGE.MONSTER_DEAD && TutorialAttack.AtkTutorialFlag && _tutorial.DialogIndex == 1)
            {
                pauseFor(_tutorial, 2);
            }
        }
        else if (_control.TutorialProgress == TUTORIAL_STAGE.LV_5)
        {
            if ((_message == TUTORIAL_MESSAGE.MONSTER_APPEAR && _tutorial.DialogIndex == 1)
                || (_message == TUTORIAL_MESSAGE.MONSTER_ESCAPE && _tutorial.DialogIndex == 2))
            {
                pauseFor(_tutorial, _tutorial.DialogIndex + 1);
            }
            else if (_message == TUTORIAL_MESSAGE.MONSTER_DEAD && (_tutorial.DialogIndex == 2 || _tutorial.DialogIndex == 3))
            {
                pauseFor(_tutorial, 4);
            }
        }
    }

    // Opens the step and pauses the run until the step resumes it.
    private void pauseFor(LevelTutorialBase _tutorial, int _index)
    {
        if (_tutorial.TutorialDialogLogic(_index))
        {
            GameUIController.m_pIns.PauseGame(true);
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
