/// <summary>
/// Paths of the game's version list: the one shipped with the game and kept on the update server
/// (relative to StreamingAssets and to the update URL), and the local one under FileUtils.resRoot
/// that records what this device has.
/// </summary>
public class DriverCommPaths
{
    public static readonly string GameVersionFilePath = "GameVersion.txt";
    public static readonly string GameVersionFilePath_local = "GameVersion_local.txt";
}
