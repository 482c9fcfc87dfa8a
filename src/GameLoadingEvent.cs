/// <summary>
/// Events of the start's loading: a loading task's progress changed (task type, progress 0..1).
/// </summary>
public enum GameLoadingEvent
{
    TaskProgUpdated,
}
