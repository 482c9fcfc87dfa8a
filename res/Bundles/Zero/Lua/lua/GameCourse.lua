-- The game's course: after the start, connect to the game server and join the team's voice room.
GameCourse = {}

function GameCourse.OnAppInited()
    Log("GameCourse.OnAppInited")
    LoginControl.StartConnetServer()
    VoiceModel.JoinTeamRoom("team")
end
