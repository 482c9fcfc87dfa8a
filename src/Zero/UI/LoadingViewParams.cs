/*
 * Three enums stage game loading: overall view status, each loading task from update and shader
 * list through login, scene preload and role change, and resource-init subtasks; each starts with
 * None at 0.
 */
namespace Zero.UI
{
    public enum GameLoadViewStatus
    {
        None,

        GameUpdate,
        GameResInit,
        Finish
    }
    public enum GameLoadingTaskType
    {
        None,
        GameUpdate,
        ShaderList,
        GameCritRes,
        GameInit,
        Login,
        ConnectToServer,
        ResPreloadForCreateRole,
        GameScene,
        GameScenePreload,
        ChangeRoles,
    }
    public enum GameResInitTaskType
    {
        None,
        GameRes,
        GameInit,
    }
}
