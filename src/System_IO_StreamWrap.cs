/*
 * Exposes System.IO.Stream to Lua scripts through the LuaInterface binding layer. Register builds
 * one table of method callbacks and one of property getters and setters, and hands both to
 * LuaScriptMgr.RegisterLib under the name "System.IO.Stream". Each callback reads its arguments
 * from the Lua stack of L, calls the matching Stream member, pushes any result and returns how
 * many values it pushed. Instance getters and setters take the stream from stack slot 1 and report
 * a Lua error when no object is found there. BeginRead and BeginWrite return an IAsyncResult that
 * Lua later passes to EndRead or EndWrite.
 */
using System;
using LuaInterface;

public class System_IO_StreamWrap
{
	/// <summary>
	/// Must run before any Lua code uses System.IO.Stream; the strings in both tables are the
	/// member names Lua scripts see.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Dispose", Dispose),
			new LuaMethod("Close", Close),
			new LuaMethod("Synchronized", Synchronized),
			new LuaMethod("Flush", Flush),
			new LuaMethod("Read", Read),
			new LuaMethod("ReadByte", ReadByte),
			new LuaMethod("Seek", Seek),
			new LuaMethod("SetLength", SetLength),
			new LuaMethod("Write", Write),
			new LuaMethod("WriteByte", WriteByte),
			new LuaMethod("BeginRead", BeginRead),
			new LuaMethod("BeginWrite", BeginWrite),
			new LuaMethod("EndRead", EndRead),
			new LuaMethod("EndWrite", EndWrite),
			new LuaMethod("New", _CreateSystem_IO_Stream),
			new LuaMethod("GetClassType", GetClassType),
		};

		// An entry with a null setter is read-only from Lua; Null is static, and every other entry
		// needs a stream instance in slot 1.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("Null", get_Null, null),
			new LuaField("CanRead", get_CanRead, null),
			new LuaField("CanSeek", get_CanSeek, null),
			new LuaField("CanWrite", get_CanWrite, null),
			new LuaField("CanTimeout", get_CanTimeout, null),
			new LuaField("Length", get_Length, null),
			new LuaField("Position", get_Position, set_Position),
			new LuaField("ReadTimeout", get_ReadTimeout, set_ReadTimeout),
			new LuaField("WriteTimeout", get_WriteTimeout, set_WriteTimeout),
		};

		// MarshalByRefObject is given as the base type, matching the base class of Stream itself.
		LuaScriptMgr.RegisterLib(L, "System.IO.Stream", typeof(System.IO.Stream), regs, fields, typeof(System.MarshalByRefObject));
	}

	/// <summary>
	/// Cached Type handed back to Lua by GetClassType.
	/// </summary>
	static Type classType = typeof(System.IO.Stream);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSystem_IO_Stream(IntPtr L)
	{
		// Stream is abstract, so "New" only raises a Lua error and never produces an instance; the
		// return 0 keeps the callback signature.
		LuaDLL.luaL_error(L, "System.IO.Stream class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Takes no arguments from the stack and pushes the Type object as its single result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Null(IntPtr L)
	{
		// Needs no instance: it pushes the shared Stream.Null stream, which discards writes and
		// returns no data on reads.
		LuaScriptMgr.PushObject(L, System.IO.Stream.Null);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CanRead(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// The cast throws InvalidCastException if slot 1 holds a .NET object of some other type; a
		// null result goes to the error branch instead.
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			// A table in slot 1 is reported as lacking the member, while anything else, such as
			// nil, is reported as indexing a nil value.
			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanRead");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanRead on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CanRead);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CanSeek(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		// Same lookup and error branches as get_CanRead; only the member name in the messages
		// differs.
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanSeek");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanSeek on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CanSeek);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CanWrite(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanWrite");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanWrite on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CanWrite);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CanTimeout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanTimeout");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanTimeout on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.CanTimeout);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Length(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Length");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Length on a nil value");
			}
		}

		// Length is an Int64; on a stream that cannot seek, Stream throws NotSupportedException
		// here.
		LuaScriptMgr.Push(L, obj.Length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Position");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Position on a nil value");
			}
		}

		// Position is an Int64 and, like Length, depends on the stream supporting seeking.
		LuaScriptMgr.Push(L, obj.Position);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ReadTimeout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ReadTimeout");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ReadTimeout on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.ReadTimeout);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WriteTimeout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name WriteTimeout");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index WriteTimeout on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.WriteTimeout);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Position(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Position");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Position on a nil value");
			}
		}

		// The new value is read from slot 3, not slot 2; the cast to Int64 truncates toward zero,
		// so 10.9 becomes position 10.
		obj.Position = (System.Int64)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ReadTimeout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name ReadTimeout");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index ReadTimeout on a nil value");
			}
		}

		// The cast to int truncates the Lua number, so 2500.7 sets a 2500 millisecond timeout.
		obj.ReadTimeout = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_WriteTimeout(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		System.IO.Stream obj = (System.IO.Stream)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name WriteTimeout");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index WriteTimeout on a nil value");
			}
		}

		// Same slot 3 read and truncation as set_ReadTimeout.
		obj.WriteTimeout = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		// Every instance method takes its receiver from slot 1 and its arguments from slot 2
		// onward.
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		obj.Dispose();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		obj.Close();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Synchronized(IntPtr L)
	{
		// Synchronized is static, so the stream comes from slot 1 as a plain argument rather than
		// as a receiver.
		System.IO.Stream arg0 = (System.IO.Stream)LuaScriptMgr.GetNetObject(L, 1, typeof(System.IO.Stream));
		System.IO.Stream obj = System.IO.Stream.Synchronized(arg0);
		// The thread-safe wrapper is a separate object from arg0 and is pushed as a new value.
		LuaScriptMgr.PushObject(L, obj);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Flush(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		obj.Flush();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Read(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		// Slot 2 is the buffer, slot 3 the offset into it and slot 4 the maximum number of bytes
		// to read.
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		int o = obj.Read(arg0, arg1, arg2);

		// When slot 2 is a Lua table, the bytes read are written back into it so the Lua caller
		// sees the data.
		if (LuaDLL.lua_type(L, 2) == LuaTypes.LUA_TTABLE)
		{
			// Only the o bytes actually read, starting at the offset, are copied; Lua arrays are
			// 1-based, so with offset 0 and 3 bytes read, arg0[0..2] go to table keys 1..3. If o
			// is 0 at end of stream, nothing is written.
			for (int i = arg1; i < arg1 + o; i++)
			{
				LuaDLL.lua_pushnumber(L, arg0[i]);
				LuaDLL.lua_rawseti(L, 2, i + 1);
			}
		}
		// The byte count is returned so Lua knows how much of the table was filled.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByte(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		// Returns 0 to 255 for a byte, or -1 at end of stream.
		int o = obj.ReadByte();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Seek(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		// The origin is read from slot 3 as a .NET SeekOrigin object, not as a plain number.
		System.IO.SeekOrigin arg1 = (System.IO.SeekOrigin)LuaScriptMgr.GetNetObject(L, 3, typeof(System.IO.SeekOrigin));
		// Pushes the new position that Seek returns.
		System.Int64 o = obj.Seek(arg0, arg1);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLength(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		System.Int64 arg0 = (System.Int64)LuaScriptMgr.GetNumber(L, 2);
		// The length is truncated to Int64 like the setters; the stream must support both writing
		// and seeking.
		obj.SetLength(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Write(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		// Writes count bytes of arg0 starting at offset; nothing is written back to Lua, because
		// the buffer is only read.
		obj.Write(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteByte(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		// The Lua number is cast straight to byte, so a fractional value such as 65.9 is truncated
		// to 65.
		byte arg0 = (byte)LuaScriptMgr.GetNumber(L, 2);
		obj.WriteByte(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginRead(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		System.AsyncCallback arg4 = null;
		// Slot 5 may hold a Lua function or a .NET object, and the two cases build the callback
		// differently.
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)
		{
			 // When slot 5 is not a Lua function, it is read as an existing .NET AsyncCallback
			 // object.
			 arg4 = (System.AsyncCallback)LuaScriptMgr.GetNetObject(L, 5, typeof(System.AsyncCallback));
		}
		else
		{		
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
			// A Lua function at index 5 is wrapped in an AsyncCallback that calls it with the
			// IAsyncResult as its one argument. It captures L and func; when the stream completes
			// the read, on whatever thread, the call is posted to the main thread's next frame.
			CoroutineMgr mainLoop = CoroutineMgr.instance;
			arg4 = (System.IAsyncResult param0) => mainLoop.Post(() =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			});
		}		
		
		// Slot 6 is the caller's state object; Stream stores it as AsyncState on the returned
		// IAsyncResult.
		object arg5 = LuaScriptMgr.GetVarObject(L, 6);
		System.IAsyncResult o = obj.BeginRead(arg0, arg1, arg2, arg4, arg5);
		// The pushed IAsyncResult is the handle Lua must later pass to EndRead.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginWrite(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		byte[] arg0 = LuaScriptMgr.GetArrayNumber<byte>(L, 2);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		System.AsyncCallback arg4 = null;
		LuaTypes funcType5 = LuaDLL.lua_type(L, 5);

		if (funcType5 != LuaTypes.LUA_TFUNCTION)
		{
			 // Same non-function branch as BeginRead, where slot 5 is read as a .NET
			 // AsyncCallback.
			 arg4 = (System.AsyncCallback)LuaScriptMgr.GetNetObject(L, 5, typeof(System.AsyncCallback));
		}
		else
		{		
			LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
			// Same wrapping as in BeginRead: the Lua function receives the IAsyncResult on the
			// main thread once the write completes.
			CoroutineMgr mainLoop = CoroutineMgr.instance;
			arg4 = (System.IAsyncResult param0) => mainLoop.Post(() =>
			{
				int top = func.BeginPCall();
				LuaScriptMgr.PushObject(L, param0);
				func.PCall(top, 1);
				func.EndPCall(top);
			});
		}		
		
		object arg5 = LuaScriptMgr.GetVarObject(L, 6);
		// The returned IAsyncResult must later go to EndWrite to complete the write.
		System.IAsyncResult o = obj.BeginWrite(arg0, arg1, arg2, arg4, arg5);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EndRead(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		// The IAsyncResult comes from slot 2 and must be the one BeginRead returned for this same
		// stream.
		System.IAsyncResult arg0 = (System.IAsyncResult)LuaScriptMgr.GetNetObject(L, 2, typeof(System.IAsyncResult));
		// Blocks until the read finishes and returns the number of bytes read, with 0 meaning end
		// of stream.
		int o = obj.EndRead(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EndWrite(IntPtr L)
	{
		System.IO.Stream obj = (System.IO.Stream)LuaScriptMgr.GetNetObjectSelf(L, 1, "System.IO.Stream");
		System.IAsyncResult arg0 = (System.IAsyncResult)LuaScriptMgr.GetNetObject(L, 2, typeof(System.IAsyncResult));
		// Waits for the write to finish; it pushes nothing, so Lua gets no return value.
		obj.EndWrite(arg0);
		return 0;
	}
}
