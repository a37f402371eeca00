using UnityEngine;

/// <summary>
/// The main camera's start animation of a run. StartGameTruly plays it; when it is over (clip
/// length, at least START_ANIM_TIME) RealyStartGame starts the run itself; while a tutorial step is
/// on screen the run stays paused until that step resumes it.
/// </summary>
public class MainCameraAnimController : MonoBehaviour
{
    public static MainCameraAnimController m_pIns = null;

    public const string START_ANIM = "StartGame";
    public const float START_ANIM_TIME = 1.5f;

    void Awake()
    {
        m_pIns = this;
    }

    private Animation cameraAnim
    {
        get
        {
            GameObject cameraObj = CameraController.m_pIns.MainCamera.gameObject;
            Animation anim = cameraObj.GetComponent<Animation>();
            if (anim == null)
            {
                anim = cameraObj.AddComponent<Animation>();
            }
            return anim;
        }
    }

    public void StartGameTruly()
    {
        CancelInvoke("RealyStartGame");
        Animation anim = cameraAnim;
        anim.Play(START_ANIM);
        Invoke("RealyStartGame", Mathf.Max(anim[START_ANIM].length, START_ANIM_TIME));
    }

    public void RealyStartGame()
    {
        CancelInvoke("RealyStartGame");
        cameraAnim.Stop(START_ANIM);
        CameraFocus.GameStartTruly = true;
        GameUIController.m_pIns.RealStartGame();
        LevelTutorialBase tutorial = LevelTutorialManager.m_pIns.GetCurLevelTutorial(Singleton<TutorialControl>.Instance.TutorialProgress);
        if (tutorial != null && tutorial.DialogObj != null && tutorial.DialogObj.activeSelf)
        {
            GameUIController.m_pIns.PauseGame(true);
        }
    }
}
