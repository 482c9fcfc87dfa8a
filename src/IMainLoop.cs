using System;

/// <summary>
/// The game's main loop as seen from other threads: Post runs an action on the main thread's next
/// frame.
/// </summary>
public interface IMainLoop
{
    void Post(Action action);
}
