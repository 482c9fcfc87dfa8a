// Own class: SDKProxy on iOS. The project holds no iOS bridge to the native SDK, so every call keeps
// the base stand-in's behaviour.
public class SDKIosProxy : SDKProxy
{
    public override string platformName
    {
        get { return "ios"; }
    }
}
