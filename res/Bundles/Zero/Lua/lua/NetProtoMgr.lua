-- The game server's messages, handed on by their command ("frame_way").
import('Base_Net_NetData')
NetProtoMgr = { handlers = {} }

function NetProtoMgr.MsgHandler(netData)
    local handler = NetProtoMgr.handlers[netData:GetCMD()]
    if handler then handler(netData) end
end

function NetProtoMgr.UDPMsgHandler(netData)
    NetProtoMgr.MsgHandler(netData)
end
