-- The game's course: after the start, connect to the game server.
GameCourse = {}

function GameCourse.OnAppInited()
    Log("GameCourse.OnAppInited")
    LoginControl.StartConnetServer()
end
