-- The game's data tables, as far as the preview scene (BGEditorModel) reads them: skins (sys_facade, type 1
-- is a ball body; res_name and mat_name name its prefab and material), the items that wear a skin
-- (facade_id "[<facade id>]") and the maps (sys_map; the id names the map prefab XG/Map/Map<id>).
DataBase = {}

local sysfacade = {
    { facade_id = 1001, type = 1, res_name = "Ball1001", mat_name = "Ball1001" },
    { facade_id = 1002, type = 1, res_name = "Ball1002", mat_name = "Ball1002" },
}

local sysitems = {
    { id = 1, name = "Ball 1001", facade_id = "[1001]" },
    { id = 2, name = "Ball 1002", facade_id = "[1002]" },
}

local sysmap = {
    { id = 1004, name = "Map 1004", lightmaps = "" },
    { id = 1005, name = "Map 1005", lightmaps = "" },
}

function DataBase.GetSysfacade() return sysfacade end
function DataBase.GetSysitems() return sysitems end
function DataBase.GetSysmap() return sysmap end
