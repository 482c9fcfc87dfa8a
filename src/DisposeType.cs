/// <summary>
/// When a pooled item is let go: only when the user asks, after a time, or when the scene changes.
/// </summary>
public enum DisposeType
{
    UserDispose,
    InTime,
    ChangeScene,
}
