using System;

/// <summary>
/// Where UI button clicks send their sound: SoundFxManager points PlayUISoundAction at its
/// PlayUISound (with the clip name) when it is first created.
/// </summary>
public class UIButtonSound
{
    public static Action<string> PlayUISoundAction;
}
