/// <summary>
/// A dialogue line with its side as a flag: the speaker, IsRight and the text.
/// </summary>
public class TutroailDialogContnet
{
    public Role DialogRoleType;
    public bool IsRight;
    public string DialogContent;
}
