using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Process-wide settings shared with Lua: the login and SDK account, display and frame settings, and
/// what the build gives (update URLs, flags), read from the settings file Resources/Settings/Global;
/// the update URLs may name a folder of this machine (the CDN folder), relative to the streaming assets.
/// </summary>
public class Global
{
    public const string ABFilePostfix = ".assetbundle";

    public static string account = "";
    public static string uname = "";
    public static string ext = "";
    public static string sdkPlatform = "";
    public static string sdkPlatformId = "";
    public static string rawFNPTag = "";
    public static string rawFNPid = "";
    /// <summary>
    /// The SDK channel: one value with LuaUtils.sdkChannel, which the SDK login callback writes.
    /// </summary>
    public static string sdkChannel
    {
        get { return Zero.Utils.LuaUtils.sdkChannel; }
        set { Zero.Utils.LuaUtils.sdkChannel = value; }
    }

    public static string loginMsg = "";
    public static int loginTimeStamp;
    public static string loginTokens = "";
    public static bool showLoginView;

    public static Assembly assembly;

    public static int defaultFrame;
    public static int lowFrame;
    public static bool ignorePersistentAssetFiles;
    public static bool isFitHeight;
    public static bool isCheckUpdate;
    public static bool isVersionNameUpdated;
    public static UrlList urlList;
    /// <summary>The game server the Lua layer connects to (LoginControl.StartConnetServer).</summary>
    public static string gameServerHost;
    public static int gameServerPort;

    public static readonly int GameResolutionWidth;
    public static readonly int GameResolutionHeight;
    public static readonly bool isFitWidth;
    public static readonly bool MIX_FLAG;
    internal static readonly string verPathName;

    static Global()
    {
        TextAsset settings = Resources.Load<TextAsset>("Settings/Global");
        JsonData json = JsonMapper.ToObject(settings.text);
        GameResolutionWidth = (int)json["GameResolutionWidth"];
        GameResolutionHeight = (int)json["GameResolutionHeight"];
        isFitWidth = (bool)json["isFitWidth"];
        isFitHeight = (bool)json["isFitHeight"];
        MIX_FLAG = (bool)json["MIX_FLAG"];
        defaultFrame = (int)json["defaultFrame"];
        lowFrame = (int)json["lowFrame"];
        isCheckUpdate = (bool)json["isCheckUpdate"];
        verPathName = (string)json["verPathName"];
        urlList = new UrlList();
        urlList.updateUrl = ToUrl((string)json["updateUrl"]);
        urlList.updatePacakgeUrl = ToUrl((string)json["updatePacakgeUrl"]);
        gameServerHost = (string)json["gameServerHost"];
        gameServerPort = (int)json["gameServerPort"];
    }

    /// <summary>
    /// A URL as it stands, or a folder of this machine given relative to the game's streaming assets.
    /// </summary>
    private static string ToUrl(string setting)
    {
        if (setting.Contains("://"))
        {
            return setting;
        }
        return "file://" + System.IO.Path.GetFullPath(System.IO.Path.Combine(Application.streamingAssetsPath, setting));
    }
}
