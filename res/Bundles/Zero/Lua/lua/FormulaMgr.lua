-- The game's formulas and tuning values that the C# asks for.
FormulaMgr = {}

-- The main camera's orthographic size for the area the ball must show (its widths on x and z).
function FormulaMgr.GetCameraOrthographicSize(xWidth, zWidth, scale, isSplit)
    return math.max(xWidth, zWidth) * 5
end

-- The follow-move table, in triples scaled by 10000: squared-speed limit, move ease factor, roll ratio.
function FormulaMgr.GetFollowMoveCoef()
    return { 10000000000, 50000, 1000 }
end

-- The joystick: background scale, thumb scale, thumb radius scale, minimum drag ratio, double-click interval.
function FormulaMgr.GetJoyStickParams()
    return { 1, 1, 1, 0.1, 0.3 }
end
