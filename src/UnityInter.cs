/// <summary>
/// Calls from the native side into the game (UMain.DoCall): the named Lua function gets the call's
/// bytes as a Lua string.
/// </summary>
public class UnityInter
{
    private static readonly UnityInter _instance = new UnityInter();

    public static UnityInter Instance
    {
        get { return _instance; }
    }

    public void Call(string function, byte[] bytes)
    {
        LuaScriptMgr.Instance.CallLuaFunction(function, new LuaStringBuffer(bytes));
    }
}
