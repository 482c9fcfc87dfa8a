-- The entry script: LuaScriptMgr.Start runs it, then calls Main().
function Main()
end
