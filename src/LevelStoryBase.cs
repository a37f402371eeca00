/// <summary>
/// A level's story dialogue: its steps come from the dialogue file named by contentFileName. It opens
/// when its level starts; a tap goes to the next line, and after the last the story is recorded as seen
/// and the run starts.
/// </summary>
public abstract class LevelStoryBase : TutorialDialogBase
{
    /// <summary>
    /// 文件名
    /// </summary>
    protected string contentFileName;

    /// <summary>
    /// Hides the story's panel; the steps read so far are kept.
    /// </summary>
    public void Reset()
    {
        destroyDialog();
    }

    /// <summary>
    /// Shows line _index on the dialog panel.
    /// </summary>
    public void ShowStep(int _index)
    {
        DialogIndex = _index;
        destroyDialog();
        DialogObj = DialogManager.m_pIns.GetDialogPrefab<LevelStoryBase>(ContentLst[DialogIndex], this);
    }

    /// <summary>
    /// After the last line: the panel hides, the level's story is recorded as seen and the run starts.
    /// </summary>
    protected void EndStory()
    {
        destroyDialog();
        Singleton<LevelStoryManager>.Instance.RecordPlay(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        MainCameraAnimController.m_pIns.StartGameTruly();
    }
}
