-- The voice chat: sets the voice engine up and joins a team room; the engine answers on UMain's poll.
import('GCloud_Voice_GCloudVoiceProxy')
VoiceModel = {}

function VoiceModel.JoinTeamRoom(roomName)
    local voice = GCloud.Voice.GCloudVoiceProxy.instance
    voice:GetEngine()
    voice:SetAppInfo("voice-app", "voice-key", "player")
    voice:JoinTeamRoom(roomName)
end

function VoiceModel.OnJoinRoomComplete(result, roomName)
    Log("VoiceModel.OnJoinRoomComplete " .. result .. " " .. roomName)
end
