/*
 * Forwards device hardware queries to the current Android activity through Unity's Java bridge,
 * each query passed as a Java method name. DevProperty builds the queries on two abstract call
 * methods, and AndroidPro implements them against UnityPlayer.currentActivity, which it fetches
 * lazily.
 */
using UnityEngine;
using Zero.ZeroEngine.Base;

/// <summary>
/// 开发属性，主要是和底层与上的交互属性
/// </summary>
public abstract class DevProperty
{
	private static DevProperty _instance;
	public static DevProperty instance
	{
		get
		{
			// Created on first access, and always as AndroidPro whatever the platform.
			if(_instance == null)
			{
				_instance = new AndroidPro();
			}
			return _instance;
		}
	}

	private int GetCallBackVal(string FunName)
	{
		// int.Parse throws on text that is not an integer, so each numeric query depends on the
		// Java method returning digits.
		return int.Parse(call<string>(FunName));
	}

	public virtual int GetCurCpuFreq()
	{
		return GetCallBackVal("GetCurCpuFreq");
	}

	public virtual int GetMinCpuFreq()
	{
		return GetCallBackVal("GetMinCpuFreq");
	}

	public virtual int GetMaxCpuFreq()
	{
		return GetCallBackVal("GetMaxCpuFreq");
	}

	public virtual string GetCpuName()
	{
		return call<string>("GetCpuName");
	}

	public virtual int GetFreeMem()
	{
		return GetCallBackVal("GetFreeMem");
	}

	public abstract void call(string FunName, params object[] args);
	public abstract ReturnType call<ReturnType>(string FunName, params object[] args);
}

public class AndroidPro : DevProperty
{
	private AndroidJavaObject _jo;
	AndroidJavaObject jo
	{
		get
		{
			// A failed lookup is swallowed, leaving _jo null so that the next access tries again.
			if (_jo == null)
			{
				try
				{
					_jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
						.GetStatic<AndroidJavaObject>("currentActivity");
				}
				catch
				{
				}
			}
			return _jo;
		}
	}

	public override void call(string FunName, params object[] args)
	{
		if (jo != null)
		{
			jo.Call(FunName, args);
		}
	}

	public override ReturnType call<ReturnType>(string FunName, params object[] args)
	{
		if (jo != null)
		{
			return jo.Call<ReturnType>(FunName, args);
		}
		// Without an activity the generic call returns default, for example null for the CPU name
		// query.
		return default(ReturnType);
	}
}
