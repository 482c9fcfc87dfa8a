using UnityEngine;

/// A fresh scene for each test: every object destroyed, time back at zero, no input held.
public abstract class Scene
{
    protected const float Frame = 1f / 30f;

    protected Scene()
    {
        // XLogger opens its log file in the persistent folder the player starts with, before any
        // test points that folder elsewhere.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Zero.ZeroEngine.Base.XLogger).TypeHandle);
        EngineLoop.Reset();
        InputState.Reset();
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) EngineLoop.RunFrame(Frame);
    }
}
