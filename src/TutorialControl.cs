/// <summary>
/// The new-player tutorial: whether it is on and the stage it has reached. Both are kept in
/// storage through LocalInfoLogic ("TutorialEnable" and "TutorialProgress"), so a fresh install
/// starts at LV_1 with the tutorial on, and reaching FINISH turns it off. The settings' tutorial
/// switch (GameConfig.TutorialState) is this on/off.
/// </summary>
public class TutorialControl
{
    private TutorialControl()
    {
    }

    public bool IsTutorialEnable
    {
        get { return LocalInfoLogic.m_pIns.GetBool("TutorialEnable", true); }
        set { LocalInfoLogic.m_pIns.SetBool("TutorialEnable", value); }
    }

    public TUTORIAL_STAGE TutorialProgress
    {
        get { return (TUTORIAL_STAGE)LocalInfoLogic.m_pIns.GetInt("TutorialProgress", (int)TUTORIAL_STAGE.LV_1); }
    }

    public void SwitchTutorialProgress(TUTORIAL_STAGE _stage)
    {
        LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)_stage);
        // FINISH ends the tutorial.
        if (_stage == TUTORIAL_STAGE.FINISH)
        {
            LocalInfoLogic.m_pIns.SetBool("TutorialEnable", false);
        }
    }
}
