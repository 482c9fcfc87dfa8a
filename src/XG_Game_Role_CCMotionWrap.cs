/*
 * Exposes a Unity motion component of type MELRAVO.Game.Role.CCMotion to Lua scripts through the
 * LuaInterface binding layer. Register hands two tables to LuaScriptMgr.RegisterLib: one maps
 * method names to static callbacks, and the other maps field names to getter and setter callbacks.
 * Each callback takes the Lua state, reads its arguments from fixed stack slots, calls the
 * component, and pushes any result back. The return value is the number of values pushed. The one
 * piece of shared state is the static classType field, which GetClassType reads.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// This class binds MELRAVO.Game.Role.CCMotion to Lua. Methods and fields are registered by name,
/// so renaming an entry here changes the name that scripts must use.
/// </summary>
public class XG_Game_Role_CCMotionWrap
{
	/// <summary>
	/// Builds the name tables and registers them under the full type name. The strings given here,
	/// not the C# method names, are what scripts call.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// "New" points at a stub that raises an error instead of constructing anything. "__eq" is
		// a Lua metamethod name, so it changes how == compares two of these objects in Lua rather
		// than adding a callable method.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetRangeObj", SetRangeObj),
			new LuaMethod("ManualUpdate", ManualUpdate),
			new LuaMethod("Move", Move),
			new LuaMethod("Brake", Brake),
			new LuaMethod("IsBraking", IsBraking),
			new LuaMethod("Stop", Stop),
			new LuaMethod("ChangeDir", ChangeDir),
			new LuaMethod("Reset", Reset),
			new LuaMethod("New", _CreateXG_Game_Role_CCMotion),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Each entry pairs a getter and a setter for the same member, so every field listed here
		// is both readable and writable from Lua.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("moveSpeed", get_moveSpeed, set_moveSpeed),
			new LuaField("gravity", get_gravity, set_gravity),
			new LuaField("inertialTime", get_inertialTime, set_inertialTime),
			new LuaField("rotMoveRatio", get_rotMoveRatio, set_rotMoveRatio),
			new LuaField("moveOnlyGrounded", get_moveOnlyGrounded, set_moveOnlyGrounded),
			new LuaField("rotateTarget", get_rotateTarget, set_rotateTarget),
			new LuaField("forwardTarget", get_forwardTarget, set_forwardTarget),
			new LuaField("forwardRotSpeed", get_forwardRotSpeed, set_forwardRotSpeed),
			new LuaField("enabledForManualUpdate", get_enabledForManualUpdate, set_enabledForManualUpdate),
			new LuaField("OnStop", get_OnStop, set_OnStop),
		};

		// MonoBehaviour is passed as the base type, so the registered table is tied to that parent
		// binding and not only to the listed members.
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Role.CCMotion", typeof(MELRAVO.Game.Role.CCMotion), regs, fields, typeof(MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateXG_Game_Role_CCMotion(IntPtr L)
	{
		// Constructing this component from Lua always raises an error here. Scripts have to work
		// with instances that already exist. luaL_error raises a Lua error and is not meant to
		// return, so the return below only satisfies the C# signature.
		LuaDLL.luaL_error(L, "MELRAVO.Game.Role.CCMotion class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type held in classType and reports one result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_moveSpeed(IntPtr L)
	{
		// Getters read the target object from stack slot 1. The cast below turns a Lua nil into a
		// null reference.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		// When slot 1 yields no object, the message depends on the raw Lua type. A table means a
		// member lookup on a table that lacks this name, and anything else is reported as indexing
		// nil.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
			}
		}

		// Pushes the float and returns 1, telling Lua that exactly one value was left on the
		// stack.
		LuaScriptMgr.Push(L, obj.moveSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_gravity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gravity");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gravity on a nil value");
			}
		}

		// Same pattern as moveSpeed. Only the member name in the messages and the value pushed
		// differ, so a new field means copying the whole block and changing both.
		LuaScriptMgr.Push(L, obj.gravity);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inertialTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name inertialTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index inertialTime on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.inertialTime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rotMoveRatio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotMoveRatio");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotMoveRatio on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.rotMoveRatio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_moveOnlyGrounded(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveOnlyGrounded");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveOnlyGrounded on a nil value");
			}
		}

		// The bool is pushed as a Lua boolean.
		LuaScriptMgr.Push(L, obj.moveOnlyGrounded);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rotateTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotateTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotateTarget on a nil value");
			}
		}

		// The Transform is pushed as a Unity object reference.
		LuaScriptMgr.Push(L, obj.rotateTarget);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_forwardTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name forwardTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index forwardTarget on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.forwardTarget);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_forwardRotSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name forwardRotSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index forwardRotSpeed on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.forwardRotSpeed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_enabledForManualUpdate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name enabledForManualUpdate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index enabledForManualUpdate on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.enabledForManualUpdate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_OnStop(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnStop");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnStop on a nil value");
			}
		}

		// The handler is pushed as a plain Delegate. If OnStop was set from a Lua function, this
		// is the C# wrapper lambda built in set_OnStop, not the original Lua function.
		LuaScriptMgr.Push(L, (Delegate)obj.OnStop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moveSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveSpeed on a nil value");
			}
		}

		// Setters read the assigned value from slot 3, since slot 1 holds the object and slot 2
		// the key. Lua numbers arrive as double and are narrowed to float, so a value like 0.1 is
		// stored with float precision.
		obj.moveSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_gravity(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name gravity");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index gravity on a nil value");
			}
		}

		obj.gravity = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_inertialTime(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name inertialTime");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index inertialTime on a nil value");
			}
		}

		obj.inertialTime = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rotMoveRatio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotMoveRatio");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotMoveRatio on a nil value");
			}
		}

		obj.rotMoveRatio = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moveOnlyGrounded(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name moveOnlyGrounded");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index moveOnlyGrounded on a nil value");
			}
		}

		// GetBoolean converts the Lua value in slot 3 to the bool that is stored.
		obj.moveOnlyGrounded = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rotateTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name rotateTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index rotateTarget on a nil value");
			}
		}

		// The value is fetched through the Unity-object path with Transform as the expected type,
		// then cast.
		obj.rotateTarget = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_forwardTarget(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name forwardTarget");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index forwardTarget on a nil value");
			}
		}

		obj.forwardTarget = (Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_forwardRotSpeed(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name forwardRotSpeed");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index forwardRotSpeed on a nil value");
			}
		}

		obj.forwardRotSpeed = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_enabledForManualUpdate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name enabledForManualUpdate");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index enabledForManualUpdate on a nil value");
			}
		}

		obj.enabledForManualUpdate = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnStop(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name OnStop");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index OnStop on a nil value");
			}
		}

		// Chooses between two ways of accepting the handler, based on whether the assigned Lua
		// value is a function.
		LuaTypes funcType = LuaDLL.lua_type(L, 3);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // For a value that is not a Lua function, slot 3 is taken as an existing .NET object
			 // of the StopHandler delegate type and assigned as-is.
			 obj.OnStop = (MELRAVO.Game.Role.CCMotion.StopHandler)LuaScriptMgr.GetNetObject(L, 3, typeof(MELRAVO.Game.Role.CCMotion.StopHandler));
		}
		else
		{
			// A Lua function is wrapped in a LuaFunction reference so that C# can call it later,
			// after this setter has returned.
			LuaFunction func = LuaScriptMgr.ToLuaFunction(L, 3);
			// Each assignment builds a new lambda and replaces any previous handler rather than
			// adding to it. The lambda captures the Lua state L that was current when the setter
			// ran.
			obj.OnStop = (param0) =>
			{
				// BeginPCall records the stack top. Passing that value to PCall and EndPCall later
				// restores the stack, so each stop event leaves nothing behind on the Lua stack.
				int top = func.BeginPCall();
				// The handler's one argument is pushed as a UnityEngine.Object. PCall is then told
				// that one argument follows the function.
				LuaScriptMgr.Push(L, (UnityEngine.Object)param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			};
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRangeObj(IntPtr L)
	{
		// Methods fetch self from slot 1 with the type name, and the first real argument sits in
		// slot 2. Script calls therefore use colon syntax, as in motion:SetRangeObj(r).
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		// The range argument is read as a .NET object expected to implement ICircleRange, then
		// cast to that interface.
		MELRAVO.Game.Base.ICircleRange arg0 = (MELRAVO.Game.Base.ICircleRange)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Base.ICircleRange));
		obj.SetRangeObj(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ManualUpdate(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		// The delta passed to ManualUpdate comes in as a Lua number and is narrowed to float.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.ManualUpdate(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Move(IntPtr L)
	{
		// Move has two C# overloads, and the choice is made only by the argument count, self
		// included. For example, motion:Move(dir) gives a count of 2 and calls Move(Vector3),
		// while motion:Move(dir, 5) gives 3 and calls Move(Vector3, float).
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			obj.Move(arg0);
			return 0;
		}
		else if (count == 3)
		{
			MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
			UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
			float arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.Move(arg0, arg1);
			return 0;
		}

		// Any other count, such as 1 or 4, falls through to this error.
		LuaDLL.luaL_error(L, "invalid arguments to method: MELRAVO.Game.Role.CCMotion.Move");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Brake(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		obj.Brake();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsBraking(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		// The result of IsBraking is pushed as a Lua boolean, and the callback reports one return
		// value.
		bool o = obj.IsBraking();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Stop(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		obj.Stop();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeDir(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		// GetVector3 reads slot 2 as a Unity Vector3 before it is handed to ChangeDir.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.ChangeDir(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		MELRAVO.Game.Role.CCMotion obj = (MELRAVO.Game.Role.CCMotion)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.CCMotion");
		obj.Reset();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Both operands go through an "as" cast, so any value that is not a UnityEngine.Object
		// becomes null.
		UnityEngine.Object left = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object right = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This is Unity's overloaded == on UnityEngine.Object, not reference equality on the boxed
		// values. Two operands that both turned into null above also compare true.
		bool o = left == right;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Cached once per class load and pushed by GetClassType, so scripts receive the same Type
	/// instance on every call.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Role.CCMotion);
}
