// Own class: SDKProxy on iOS. The project holds no iOS bridge to the native SDK, so every call keeps
// the base stand-in's behaviour; only the members its Lua binding names are declared here.
public class SDKIosProxy : SDKProxy
{
    public override string platformName
    {
        get { return "ios"; }
    }

    public override string getSyChannel()
    {
        return base.getSyChannel();
    }

    public override string getRawFNPid()
    {
        return base.getRawFNPid();
    }
}
