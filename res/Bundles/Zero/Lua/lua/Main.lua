-- The entry script: LuaScriptMgr.Start runs it, then calls Main().
require "FormulaMgr"
require "DataBase"
require "BGEditorPlayerInputHandler"

function Main()
end
