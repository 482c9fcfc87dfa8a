-- The link to the game server (host and port from the settings, through Global) and its heartbeat.
import('Global')
import('Base_Net_AppNet')
import('Launch')
-- Times are the game's unscaled seconds (the clock Launch checks them by), kept by Update in Main.lua.
LoginControl = { now = 0, heartSentTime = nil, heartReceivedTime = 0 }

local HEART_FRAME, HEART_WAY = 1, 1
local LOGIN_FRAME, LOGIN_WAY = 1, 2

function LoginControl.StartConnetServer()
    Log("LoginControl: connecting to the game server " .. Global.gameServerHost .. ":" .. Global.gameServerPort)
    Base.Net.AppNet.connect(Global.gameServerHost, Global.gameServerPort)
end

function LoginControl.ConnectTransferSocket()
    Base.Net.AppNet.reConnect()
end

function LoginControl.Login(code)
    LoginControl.loginCode = code
    Log("LoginControl: login sent")
    Base.Net.AppNet.sendLua(tostring(code), LOGIN_FRAME, LOGIN_WAY)
end

-- Launch relinked after a drop (in game): the new link logs in again.
function LoginControl.HandleReconnected()
    LoginControl.SendHeartMsg()
    LoginControl.Login(LoginControl.loginCode)
end

function LoginControl.SendHeartMsg()
    LoginControl.heartSentTime = LoginControl.heartSentTime or LoginControl.now
    Log("LoginControl: heartbeat sent")
    Base.Net.AppNet.sendLua("heart", HEART_FRAME, HEART_WAY)
end

-- Seconds a sent heartbeat has waited for its answer.
function LoginControl.HeartMsgPassTime()
    if LoginControl.heartSentTime == nil then return 0 end
    return LoginControl.now - LoginControl.heartSentTime
end

-- Seconds since the last heartbeat answer.
function LoginControl.HeartMsgReceviePassTime()
    return LoginControl.now - LoginControl.heartReceivedTime
end

function LoginControl.ResetHeartMsgPassTime()
    LoginControl.heartSentTime = nil
    LoginControl.heartReceivedTime = LoginControl.now
end

NetProtoMgr.handlers[HEART_FRAME .. "_" .. HEART_WAY] = function(netData)
    Log("LoginControl: heartbeat answered")
    LoginControl.ResetHeartMsgPassTime()
end

NetProtoMgr.handlers[LOGIN_FRAME .. "_" .. LOGIN_WAY] = function(netData)
    Log("LoginControl: login answered")
    -- In game: Launch takes a later link as a relink.
    Launch.isInGame = true
end
