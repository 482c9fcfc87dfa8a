-- The player's settings the C# asks for: "1" sound effects on, "0" off.
UserCenterModel = {}

function UserCenterModel.IsSoundEffectAble()
    return "1"
end
