-- Formulas the C# reads to go on.
FormulaMgr = {}

-- Socket timeouts in ms: tcp send, tcp receive, connect, DNS lookup.
function FormulaMgr.GetNetSocketParams()
    return { 500, 500, 3000, 1000 }
end

-- Smoothed frame time: enabled (1/0), sample times, sample list length ratio.
function FormulaMgr.GetSmoothDTMgrParams()
    return { 0, 10, 3 }
end

-- Joystick: bg scale, thumb scale, thumb radius scale, minimum drag radius ratio, double-click interval (s).
function FormulaMgr.GetJoyStickParams()
    return { 1, 1, 1, 0.1, 0.3 }
end

-- Follow move: triples of (squared speed bound, move coef, rotation coef), ascending bounds, scaled by 10000.
function FormulaMgr.GetFollowMoveCoef()
    return { 10000000000, 50000, 1000 }
end

-- Grass by volume: rows of the least volume, the model's height and the level (from level 8 on the
-- second of the two grass skins).
local GRASS_ROWS = {
    { 0, 0, 1 },
    { 50, 0.25, 4 },
    { 100, 0.5, 8 },
}

-- Grass height and level for its volume: those of the last row whose volume it reaches.
function FormulaMgr.FindVolumnToHeightMapping(volumn)
    local height, level = 0, 1
    for _, row in ipairs(GRASS_ROWS) do
        if volumn >= row[1] then height, level = row[2], row[3] end
    end
    return height, level
end

-- The main camera's orthographic size for the area the player covers.
function FormulaMgr.GetCameraOrthographicSize(xWidth, zWidth, scale, isFollow)
    return math.max(xWidth, zWidth) * 5
end
