-- The entry script: LuaScriptMgr.Start runs it, then calls Main().
require "FormulaMgr"
require "DataBase"
require "NetProtoMgr"
require "LoginControl"
require "GameCourse"
require "UserCenterModel"
require "GameConfig"
require "VoiceModel"

-- The Lua side's log line (print, flushed so it keeps its place among the C# log lines).
function Log(msg)
    print("[Lua] " .. msg)
    io.stdout:flush()
end

function Main()
    Log("Main: the Lua layer is up")
end

-- LuaScriptMgr.Update calls this each frame with the frame's scaled and unscaled time.
function Update(deltaTime, unscaledDeltaTime)
    LoginControl.now = LoginControl.now + unscaledDeltaTime
end
