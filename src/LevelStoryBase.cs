/// <summary>
/// A level's story dialogue: its steps come from the dialogue file named by contentFileName.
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
}
