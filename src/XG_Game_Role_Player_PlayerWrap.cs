/*
 * Exposes a Unity player component to Lua scripts through the LuaInterface binding layer. Register
 * builds a table of method entries and a table of property entries with getter and setter
 * callbacks, then hands both to LuaScriptMgr.RegisterLib under the player's full type name, so
 * that Lua indexing and calls on a player value reach the static callbacks below. Property
 * callbacks find the player at stack slot 1 and, for writes, the new value at slot 3. Method
 * callbacks take the player as self at slot 1 and their arguments from slot 2 onward. The wrapper
 * keeps no per-player state, and because New only raises an error, scripts can only work with
 * players they receive from elsewhere.
 */
using System;
using LuaInterface;

/// <summary>
/// Binds MELRAVO.Game.Role.Player.Player to Lua. Each wrapper takes its arguments from the Lua
/// stack and returns the number of values it pushed back. Setters and void calls return 0, and
/// getters and queries return 1.
/// </summary>
public class XG_Game_Role_Player_PlayerWrap
{
	/// <summary>
	/// Must run once against a Lua state before any script touches a player, because the callbacks
	/// below are reachable only through the library this call registers.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs the name Lua sees with the static callback that serves it; "__eq" is a
		// Lua metamethod name, so it drives the == operator between two player values instead of
		// being called by name.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SetAccountAndRoleID", SetAccountAndRoleID),
			new LuaMethod("SetIsUsing", SetIsUsing),
			new LuaMethod("SetDir", SetDir),
			new LuaMethod("AddScaleLayer", AddScaleLayer),
			new LuaMethod("SetScaleChangedCallback", SetScaleChangedCallback),
			new LuaMethod("UpdateScale", UpdateScale),
			new LuaMethod("IsVisible", IsVisible),
			new LuaMethod("SetNameVisible", SetNameVisible),
			new LuaMethod("UpdateName", UpdateName),
			new LuaMethod("New", _CreateXG_Game_Role_Player_Player),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// A null setter makes the property read-only from Lua, which applies to InvalidAccountID,
		// accountID, roleID, center, radius, scale and cachedTransform; every other entry has both
		// a getter and a setter.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("InvalidAccountID", get_InvalidAccountID, null),
			new LuaField("collisionLayer", get_collisionLayer, set_collisionLayer),
			new LuaField("dirLayer", get_dirLayer, set_dirLayer),
			new LuaField("modelLayer", get_modelLayer, set_modelLayer),
			new LuaField("arrowLayer", get_arrowLayer, set_arrowLayer),
			new LuaField("scaleLayers", get_scaleLayers, set_scaleLayers),
			new LuaField("followMove", get_followMove, set_followMove),
			new LuaField("collisionRange", get_collisionRange, set_collisionRange),
			new LuaField("collisionDetection", get_collisionDetection, set_collisionDetection),
			new LuaField("playerName", get_playerName, set_playerName),
			new LuaField("teamPrefix", get_teamPrefix, set_teamPrefix),
			new LuaField("nameTextCom", get_nameTextCom, set_nameTextCom),
			new LuaField("micObjCom", get_micObjCom, set_micObjCom),
			new LuaField("accountID", get_accountID, null),
			new LuaField("roleID", get_roleID, null),
			new LuaField("center", get_center, null),
			new LuaField("radius", get_radius, null),
			new LuaField("scale", get_scale, null),
			new LuaField("lockScale", get_lockScale, set_lockScale),
			new LuaField("cachedTransform", get_cachedTransform, null),
		};

		// The final argument names UnityEngine.MonoBehaviour as the base type of the registered
		// library.
		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Role.Player.Player", typeof(MELRAVO.Game.Role.Player.Player), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Registered under the name New, so calling New from a script always ends in a Lua error with
	/// this message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Role_Player_Player(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MELRAVO.Game.Role.Player.Player class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Cached once per process and shared by every player; GetClassType pushes this same Type
	/// object on each call.
	/// </summary>
	static Type classType = typeof(MELRAVO.Game.Role.Player.Player);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Static value, so unlike the other getters it reads nothing from the stack and needs no
	/// instance check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InvalidAccountID(IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Role.Player.Player.InvalidAccountID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_collisionLayer(IntPtr L)
	{
		// Lua's index form passes the indexed value at slot 1 and the key at slot 2, so the player
		// is read from slot 1.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// A direct cast: a non-null value of another type throws InvalidCastException here instead
		// of reaching the null check below.
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			// The Lua type of slot 1 selects the message: a table means a Lua table was indexed
			// with this name, and any other type is reported as indexing nil.
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionLayer on a nil value");
			}
		}

		// Push is resolved by the static type of the field, so the value Lua receives depends on
		// the Push overload matching that type.
		LuaScriptMgr.Push(L, obj.collisionLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dirLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name dirLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index dirLayer on a nil value");
			}
		}

		// Same lookup and error pattern as collisionLayer; only the member name in the messages
		// and the field read differ.
		LuaScriptMgr.Push(L, obj.dirLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.modelLayer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_arrowLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name arrowLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index arrowLayer on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.arrowLayer);
		return 1;
	}

	/// <summary>
	/// Same instance check as the other getters, but the list is pushed differently below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scaleLayers(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scaleLayers");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scaleLayers on a nil value");
			}
		}

		// The list goes through PushObject, the general object path, not one of the typed Push
		// overloads the other getters use.
		LuaScriptMgr.PushObject(L, obj.scaleLayers);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_followMove(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name followMove");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index followMove on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.followMove);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionRange on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.collisionRange);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_collisionDetection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionDetection");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionDetection on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.collisionDetection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_playerName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playerName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playerName on a nil value");
			}
		}

		// playerName and teamPrefix are both string fields with setters, so a script can read and
		// overwrite either one directly.
		LuaScriptMgr.Push(L, obj.playerName);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_teamPrefix(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name teamPrefix");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index teamPrefix on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.teamPrefix);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nameTextCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nameTextCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nameTextCom on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.nameTextCom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_micObjCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name micObjCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index micObjCom on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.micObjCom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_accountID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name accountID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index accountID on a nil value");
			}
		}

		// No setter is registered for accountID or roleID; the only entry in this binding that
		// takes account and role numbers is SetAccountAndRoleID.
		LuaScriptMgr.Push(L, obj.accountID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roleID(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name roleID");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index roleID on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.roleID);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_center(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name center");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index center on a nil value");
			}
		}

		// center, radius and scale have getters only, so a script can read them but any assignment
		// to them from Lua has no setter to reach.
		LuaScriptMgr.Push(L, obj.center);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_radius(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name radius");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index radius on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.radius);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scale on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.scale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lockScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockScale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockScale on a nil value");
			}
		}

		// lockScale is the only boolean property exposed, and it can be read and written.
		LuaScriptMgr.Push(L, obj.lockScale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cachedTransform(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name cachedTransform");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index cachedTransform on a nil value");
			}
		}

		// cachedTransform is read-only from Lua, unlike the layer transforms above, which all have
		// setters.
		LuaScriptMgr.Push(L, obj.cachedTransform);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_collisionLayer(IntPtr L)
	{
		// Lua's assignment form passes object, key and value, so the player is at slot 1, the key
		// at slot 2 and the assigned value at slot 3.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionLayer on a nil value");
			}
		}

		// GetUnityObject reads slot 3 expecting a Transform, and the cast then fixes the field
		// type; all four layer setters follow this shape.
		obj.collisionLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dirLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name dirLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index dirLayer on a nil value");
			}
		}

		// Same slot layout as set_collisionLayer; only the target field differs.
		obj.dirLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_modelLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name modelLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index modelLayer on a nil value");
			}
		}

		obj.modelLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_arrowLayer(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name arrowLayer");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index arrowLayer on a nil value");
			}
		}

		obj.arrowLayer = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.Transform));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scaleLayers(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name scaleLayers");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index scaleLayers on a nil value");
			}
		}

		// The list is read with GetNetObject instead of GetUnityObject, since a List is a plain
		// .NET object and not a Unity object; whatever reference it returns replaces the player's
		// list.
		obj.scaleLayers = (System.Collections.Generic.List<UnityEngine.Transform>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_followMove(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name followMove");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index followMove on a nil value");
			}
		}

		// followMove, collisionRange and collisionDetection use the same GetUnityObject path as
		// the transforms, each with its own component type passed as the expected type.
		obj.followMove = (MELRAVO.Game.Role.FollowMove)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Role.FollowMove));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_collisionRange(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionRange");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionRange on a nil value");
			}
		}

		obj.collisionRange = (MELRAVO.Game.Base.CollisionRange)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Base.CollisionRange));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_collisionDetection(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name collisionDetection");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index collisionDetection on a nil value");
			}
		}

		obj.collisionDetection = (MELRAVO.Game.Role.Player.PlayerCollisionDetection)LuaScriptMgr.GetUnityObject(L, 3, typeof(MELRAVO.Game.Role.Player.PlayerCollisionDetection));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_playerName(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name playerName");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index playerName on a nil value");
			}
		}

		// The string at slot 3 becomes the new name; GetString does the Lua-to-.NET conversion.
		obj.playerName = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_teamPrefix(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name teamPrefix");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index teamPrefix on a nil value");
			}
		}

		obj.teamPrefix = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nameTextCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name nameTextCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index nameTextCom on a nil value");
			}
		}

		// Slot 3 must hold a UI Text component for the cast to succeed.
		obj.nameTextCom = (UnityEngine.UI.Text)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.UI.Text));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_micObjCom(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name micObjCom");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index micObjCom on a nil value");
			}
		}

		// Unlike the component setters, this one expects a whole GameObject.
		obj.micObjCom = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 3, typeof(UnityEngine.GameObject));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lockScale(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name lockScale");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index lockScale on a nil value");
			}
		}

		// The value at slot 3 is converted by GetBoolean before it is stored.
		obj.lockScale = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAccountAndRoleID(IntPtr L)
	{
		// Method calls use Lua's colon form, so self arrives at slot 1 and the arguments start at
		// slot 2; GetUnityObjectSelf is given the type name for its own checking of self.
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// Lua numbers arrive as double, and the cast to int truncates toward zero: 12.9 becomes 12
		// and -3.7 becomes -3.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.SetAccountAndRoleID(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIsUsing(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// The flag comes from slot 2 and is passed straight through to the player.
		bool arg0 = LuaScriptMgr.GetBoolean(L, 2);
		obj.SetIsUsing(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDir(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// GetVector3 converts the Lua value at slot 2 into a Unity Vector3 before SetDir receives
		// it.
		UnityEngine.Vector3 arg0 = LuaScriptMgr.GetVector3(L, 2);
		obj.SetDir(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddScaleLayer(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// Unlike the layer setters, which read slot 3, a method argument is read from slot 2,
		// directly after self.
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.Transform));
		obj.AddScaleLayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetScaleChangedCallback(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// Starts out null, and the branch on the Lua type of slot 2 decides how a handler is
		// produced.
		MELRAVO.Game.Role.Player.Player.ScaleChangedHandler arg0 = null;
		LuaTypes funcType = LuaDLL.lua_type(L, 2);

		if (funcType != LuaTypes.LUA_TFUNCTION)
		{
			 // A value that is not a Lua function is fetched as a .NET object and cast to the
			 // handler delegate type.
			 arg0 = (MELRAVO.Game.Role.Player.Player.ScaleChangedHandler)LuaScriptMgr.GetNetObject(L, 2, typeof(MELRAVO.Game.Role.Player.Player.ScaleChangedHandler));
		}
		else
		{
			// A Lua function cannot be handed to C# as is, so it is captured as a LuaFunction and
			// wrapped in a delegate below.
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
			// The closure captures both func and the state pointer L from this call, so every
			// later invocation pushes onto that same Lua state.
			arg0 = (param0, param1, param2) =>
			{
				// BeginPCall returns a stack position, and the same value is passed to PCall and
				// EndPCall so that all three steps refer to one call frame.
				int top = func.BeginPCall();
				LuaScriptMgr.Push(L, param0);
				LuaScriptMgr.Push(L, param1);
				LuaScriptMgr.Push(L, param2);
				// The count of 3 must match the three pushes above; adding or removing a handler
				// parameter means changing both.
				func.PCall(top, 3);
				// Closes the call frame opened by BeginPCall, using the same top value.
				func.EndPCall(top);
			};
		}

		// Whichever branch ran, the resulting delegate is passed to the player through
		// SetScaleChangedCallback.
		obj.SetScaleChangedCallback(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateScale(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// The double from Lua is narrowed to float, so a value such as 0.1 reaches UpdateScale
		// only as the nearest float.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		// Both flags are read with GetBoolean from slots 3 and 4, in the order UpdateScale takes
		// them.
		bool arg1 = LuaScriptMgr.GetBoolean(L, 3);
		bool arg2 = LuaScriptMgr.GetBoolean(L, 4);
		obj.UpdateScale(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsVisible(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// IsVisible returns an int, not a bool, so Lua receives a number.
		int o = obj.IsVisible();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNameVisible(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// Truncated like every other int argument in this binding: 2.9 arrives as 2.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.SetNameVisible(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateName(IntPtr L)
	{
		MELRAVO.Game.Role.Player.Player obj = (MELRAVO.Game.Role.Player.Player)LuaScriptMgr.GetUnityObjectSelf(L, 1, "MELRAVO.Game.Role.Player.Player");
		// One float followed by two ints, read from slots 2 to 4; the order must match the
		// UpdateName parameter list.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.UpdateName(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		// Values that are not UnityEngine.Object come out as null from the as cast.
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// Uses UnityEngine.Object's equality operator, under which a destroyed object compares
		// equal to null, so the result can differ from a plain reference comparison.
		bool o = (obj1 == obj2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
