/// <summary>
/// A tutorial whose dialogue steps are opened by their index (LevelTutorialBase).
/// </summary>
public interface ITriggerTutorialDialog
{
    /// <summary>
    /// Opens step _index if the tutorial allows it; returns whether it was opened.
    /// </summary>
    bool TutorialDialogLogic(int _index);

    /// <summary>
    /// Opens step _index unconditionally.
    /// </summary>
    void TutorialDialogLogicNew(int _index);

    /// <summary>
    /// Hides the step being shown.
    /// </summary>
    void Reset();
}
