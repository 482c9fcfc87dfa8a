/*
 * Exposes the food manager class to Lua using the same callback scheme, registered under its full
 * type name with object as the base. Static members, namely the two random-ID bounds, the two
 * root-name strings, Instance and CalRandomFoodPos, never read a self value. Instance members read
 * the manager through GetNetObjectSelf or GetLuaObject. Lua can reach a manager through the static
 * Instance field and then call its setup, collection, add, remove and query methods. Each callback
 * converts Lua numbers and tables into C# arguments, makes one call on the manager and pushes any
 * result back.
 */
using LuaInterface;

/// <summary>
/// Binds the static and instance members of MELRAVO.Game.Map.FoodMgr to Lua. Instance methods
/// expect the manager in stack slot 1 and their arguments from slot 2 onward, so Lua has to call
/// them with the colon syntax.
/// </summary>
public class XG_Game_Map_FoodMgrWrap
{
	/// <summary>
	/// The base given is object, which fits a plain .NET class, and instance access uses
	/// GetNetObjectSelf instead of the Unity-object lookup used for components.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("CalRandomFoodPos", CalRandomFoodPos),
			new LuaMethod("Init", Init),
			new LuaMethod("CollectFixedFoods", CollectFixedFoods),
			new LuaMethod("CollectFoodZones", CollectFoodZones),
			new LuaMethod("AddFixedFood", AddFixedFood),
			new LuaMethod("AddRandomFoodsByProtoList", AddRandomFoodsByProtoList),
			new LuaMethod("AddRandFoodsByProto", AddRandFoodsByProto),
			new LuaMethod("AddRandFoodsByBlockList", AddRandFoodsByBlockList),
			new LuaMethod("AddRandFoodsByIDList", AddRandFoodsByIDList),
			new LuaMethod("AddRandomFoodsByIDRange", AddRandomFoodsByIDRange),
			new LuaMethod("AddRandomFoodsByIDRangeWithinTime", AddRandomFoodsByIDRangeWithinTime),
			new LuaMethod("AddRandomFoods", AddRandomFoods),
			new LuaMethod("RemoveFood", RemoveFood),
			new LuaMethod("RemoveFoods", RemoveFoods),
			new LuaMethod("RemoveFoodsByZoneID", RemoveFoodsByZoneID),
			new LuaMethod("ClearFoods", ClearFoods),
			new LuaMethod("GetFood", GetFood),
			new LuaMethod("IsAteFood", IsAteFood),
			new LuaMethod("MarkAteFood", MarkAteFood),
			new LuaMethod("New", _CreateXG_Game_Map_FoodMgr),
			new LuaMethod("GetClassType", GetClassType),
		};

		// FoodZonesRootName, FixedFoodRootName, Instance and foodZoneList have no setter, so
		// RandFoodBeginID and RandFoodEndID are the only fields Lua can assign.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("RandFoodBeginID", get_RandFoodBeginID, set_RandFoodBeginID),
			new LuaField("RandFoodEndID", get_RandFoodEndID, set_RandFoodEndID),
			new LuaField("FoodZonesRootName", get_FoodZonesRootName, null),
			new LuaField("FixedFoodRootName", get_FixedFoodRootName, null),
			new LuaField("Instance", get_Instance, null),
			new LuaField("foodZoneList", get_foodZoneList, null),
		};

		LuaScriptMgr.RegisterLib(L, "MELRAVO.Game.Map.FoodMgr", typeof(MELRAVO.Game.Map.FoodMgr), regs, fields, typeof(object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateXG_Game_Map_FoodMgr(System.IntPtr L)
	{
		// Lua cannot create a manager, because this raises an error on every call; use the
		// Instance field instead.
		LuaDLL.luaL_error(L, "MELRAVO.Game.Map.FoodMgr class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RandFoodBeginID(System.IntPtr L)
	{
		// Static getters push the static value without reading slot 1, so the result does not
		// depend on what the member was looked up on.
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.FoodMgr.RandFoodBeginID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RandFoodEndID(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.FoodMgr.RandFoodEndID);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FoodZonesRootName(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.FoodMgr.FoodZonesRootName);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FixedFoodRootName(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, MELRAVO.Game.Map.FoodMgr.FixedFoodRootName);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		// PushObject hands Lua the manager as a userdata, which Lua can then pass back as self to
		// the instance methods.
		LuaScriptMgr.PushObject(L, MELRAVO.Game.Map.FoodMgr.Instance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_foodZoneList(System.IntPtr L)
	{
		// foodZoneList is an instance field, so it uses the same null guard as the component
		// getters: a table in slot 1 is reported as an unknown member, and any other value gets
		// the nil-index message.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name foodZoneList");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index foodZoneList on a nil value");
			}
		}

		// PushArray sends the array itself to Lua; because luaL_error raises, a null obj never
		// reaches this line.
		LuaScriptMgr.PushArray(L, obj.foodZoneList);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_RandFoodBeginID(System.IntPtr L)
	{
		// Static setters also read the new value from slot 3, the value position in __newindex
		// form; the double is truncated toward zero, so 10.9 stores 10.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 3);
		MELRAVO.Game.Map.FoodMgr.RandFoodBeginID = arg0;
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_RandFoodEndID(System.IntPtr L)
	{
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 3);
		MELRAVO.Game.Map.FoodMgr.RandFoodEndID = arg0;
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CalRandomFoodPos(System.IntPtr L)
	{
		// CalRandomFoodPos is static, so its first argument sits in slot 1 with no self; Lua calls
		// it with dot syntax, as in FoodMgr.CalRandomFoodPos(n, zones).
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// The zones argument in slot 2 is converted into a FoodZone array by GetArrayObject.
		MELRAVO.Game.Map.FoodZone[] arg1 = LuaScriptMgr.GetArrayObject<MELRAVO.Game.Map.FoodZone>(L, 2);
		MELRAVO.Game.Map.FoodZone arg2;
		UnityEngine.Vector3 o = MELRAVO.Game.Map.FoodMgr.CalRandomFoodPos(arg0, arg1, out arg2);
		LuaScriptMgr.Push(L, o);
		// The out parameter becomes a second Lua return value, so Lua receives the position first
		// and the zone second, which matches the return count of 2.
		LuaScriptMgr.Push(L, arg2);
		return 2;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		// GetNetObjectSelf checks slot 1 against the manager's type name; Init takes no further
		// arguments.
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		obj.Init();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CollectFixedFoods(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// The root GameObject is read from slot 2 as a Unity object.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.CollectFixedFoods(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CollectFoodZones(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 2, typeof(UnityEngine.GameObject));
		obj.CollectFoodZones(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddFixedFood(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.AddFixedFood(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandomFoodsByProtoList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// The table is passed on as a LuaTable reference without conversion, so the manager reads
		// its contents itself.
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.AddRandomFoodsByProtoList(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandFoodsByProto(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		// Two separate tables are read, one from slot 2 and one from slot 3, and both are passed
		// in that order.
		LuaInterface.LuaTable arg1 = LuaScriptMgr.GetLuaTable(L, 3);
		obj.AddRandFoodsByProto(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandFoodsByBlockList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.AddRandFoodsByBlockList(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandFoodsByIDList(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.AddRandFoodsByIDList(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandomFoodsByIDRange(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Both bounds are Lua numbers cast to int, so arguments of 1.5 and 9.9 arrive as 1 and 9.
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		obj.AddRandomFoodsByIDRange(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandomFoodsByIDRangeWithinTime(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		// The time argument in slot 4 is narrowed from double to float, which keeps about seven
		// significant digits.
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 4);
		obj.AddRandomFoodsByIDRangeWithinTime(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRandomFoods(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// Unlike the table-based add methods, this one fetches a .NET List<int> from slot 2
		// through GetNetObject instead of taking a LuaTable.
		System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<int>));
		obj.AddRandomFoods(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveFood(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// The food ID is a Lua number truncated to int, so an argument of 7.8 removes the food
		// with ID 7.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.RemoveFood(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveFoods(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// The IDs to remove arrive as a LuaTable reference from slot 2.
		LuaInterface.LuaTable arg0 = LuaScriptMgr.GetLuaTable(L, 2);
		obj.RemoveFoods(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveFoodsByZoneID(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.RemoveFoodsByZoneID(arg0);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFoods(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		obj.ClearFoods();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFood(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Pushes the returned GameObject as the single Lua result.
		UnityEngine.GameObject o_ = obj.GetFood(arg0);
		LuaScriptMgr.Push(L, o_);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsAteFood(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		// Returns one boolean to Lua; the ID argument is truncated to int first.
		bool o_ = obj.IsAteFood(arg0);
		LuaScriptMgr.Push(L, o_);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MarkAteFood(System.IntPtr L)
	{
		object o = LuaScriptMgr.GetNetObjectSelf(L, 1, "MELRAVO.Game.Map.FoodMgr");
		MELRAVO.Game.Map.FoodMgr obj = (MELRAVO.Game.Map.FoodMgr)o;
		// Marks the ID and returns no values to Lua.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 2);
		obj.MarkAteFood(arg0);
		return 0;
	}

	/// <summary>
	/// Set once at type initialization and read by every GetClassType call.
	/// </summary>
	static System.Type classType = typeof(MELRAVO.Game.Map.FoodMgr);
}
