// Own class: the moments of a player's progress that SDKProxy.log reports to the platform SDK.
public enum SdkLogType
{
    LoginFinish,
    SelectServer,
    CreateRole,
    EnterGame,
    RoleLevelUp,
}
