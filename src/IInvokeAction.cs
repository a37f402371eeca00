/// <summary>
/// A script the dialogue panel calls back (by the method's name) when the player taps it.
/// </summary>
public interface IInvokeAction
{
    void Invoke_NextAction();
}
