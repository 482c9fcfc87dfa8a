-- The game's configuration the C# asks for: APM log info "version|serverId".
GameConfig = {}

function GameConfig.GetApmLogInfo()
    return "1.0|0"
end
