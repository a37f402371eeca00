/// <summary>
/// The lantern activity: its page from the server and the lanterns held when a run starts.
/// </summary>
public class LanternLogic
{
    private LanternLogic() { }

    public int curRuningLanternNums;

    /// <summary>
    /// The activity's page (lantern_url); empty when the server could not be reached.
    /// </summary>
    public string LanternActivityUrl { get; private set; }

    public void SetLanternActivityUrl(string _url)
    {
        LanternActivityUrl = _url;
    }
}
