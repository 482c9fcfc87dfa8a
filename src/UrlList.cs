/// <summary>
/// Where updates come from: the update server's folder for single files and for update packages.
/// The values come from the build's settings (Global).
/// </summary>
public class UrlList
{
    public string updateUrl;
    public string updatePacakgeUrl;

    /// <summary>
    /// The folder name of this platform's versions on the update server.
    /// </summary>
    public static string GetVerPathName()
    {
        return Global.verPathName;
    }
}
