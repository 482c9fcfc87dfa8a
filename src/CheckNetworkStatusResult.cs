// Own class: the answer of SDKProxy.getNetworkStatus (an enum, so that uLua can push it to Lua).
public enum CheckNetworkStatusResult
{
    NotReachable,
    ReachableViaWiFi,
    ReachableViaCarrier,
}
