/// <summary>
/// A row of a dialogue file (CSV/TutorialLv0, CSV/StoryLv1, ...): the speaker, the side (IsRight
/// 0 is left), the text and the panel's target Y.
/// </summary>
public class TutorialDialogContent
{
    public Role DialogRoleType;
    public int IsRight;
    public string DialogContent;
    public float DialogPosY;
}
