/// <summary>
/// Build switches of the project.
/// </summary>
public class ProjectConfigInfoControl
{
    private ProjectConfigInfoControl() {}

    // Plain HTTP; a proxy setting (http_proxy) may point it at a local server.
    public bool EnableSSL { get { return false; } }
}
