// Own class: SDKProxy on Android. Every SDK call goes to the game activity (UnityPlayer.currentActivity,
// which carries the native SDK's bridge) under the same method name and arguments, and its answer is
// returned; the SDK answers later through UnitySendMessage to the callback object. Without an activity
// the base stand-in's behaviour applies.
using System;
using UnityEngine;

public class SDKAndroidProxy : SDKProxy
{
    private AndroidJavaObject activity;
    private bool activityLookedUp;

    public override string platformName
    {
        get { return "android"; }
    }

    private AndroidJavaObject Activity
    {
        get
        {
            if (!activityLookedUp)
            {
                activityLookedUp = true;
                try
                {
                    activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                }
                catch (Exception e)
                {
                    Debug.LogWarning("SDKAndroidProxy: no current activity, " + e.Message);
                }
            }
            return activity;
        }
    }

    protected override bool CallNative(string method, params object[] args)
    {
        if (Activity == null)
        {
            return false;
        }
        Activity.Call(method, args);
        return true;
    }

    protected override bool AskNative<T>(string method, out T answer, params object[] args)
    {
        answer = default(T);
        if (Activity == null)
        {
            return false;
        }
        answer = Activity.Call<T>(method, args);
        return true;
    }
}
