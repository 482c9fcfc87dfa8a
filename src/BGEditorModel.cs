/*
 * Reads two config tables through Lua in a lazily created singleton and flattens them into string
 * rows for the editor. GetData loads the facade table and then the map table through LoadSys,
 * keeping each raw table. LoadSys appends one facade row for each pairing of a type "1" facade
 * with an item that references it, and one row per map. The lists are never cleared, so calling
 * GetData again appends every row a second time.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Zero.ZeroEngine.Base;
using Zero.ZeroEngine.Game;

public class BGEditorModel
{
    //数据相关类
    private static BGEditorModel _Instance;
    public static BGEditorModel Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new BGEditorModel();
            }
            return _Instance;
        }
    }


    //场景列表
    public List<List<string>> mapList = new List<List<string>>();
    //外观列表
    public List<List<string>> facadeList = new List<List<string>>();

    private LuaTable facadeDataTable;
    private LuaTable mapDataTable;

    public void GetData()
    {
        facadeDataTable = LoadSys("facade");
        mapDataTable = LoadSys("map");
    }

    int facadeCount;
    #region 保存
    //保存
    public int score;
    #endregion

    LuaTable LoadSys(string sys)
    {
        //lua表下载
        LuaTable tableData = LuaScriptMgr.Instance.CallLuaFunction("DataBase.GetSys" + sys)[0] as LuaTable;
        if (sys == "facade")
        {
            foreach (LuaTable facadeData in tableData.Values)
            {
                // Only facades whose type is "1" produce rows.
                if (facadeData["type"].ToString() == "1")
                {
                    List<string> tempList = new List<string>();
                    // The items table is fetched again for every qualifying facade.
                    LuaTable tableDataEquipement = LuaScriptMgr.Instance.CallLuaFunction("DataBase.GetSysitems")[0] as LuaTable;
                    foreach (LuaTable equipement in tableDataEquipement.Values)
                        if (equipement["facade_id"].ToString() == "[" + facadeData["facade_id"].ToString() + "]")
                        {
                            // Each entry is id, type, res_name, mat_name and item name, in that
                            // order, one row per matching item.
                            tempList = new List<string>();
                            tempList.Add(facadeData["facade_id"].ToString());
                            tempList.Add(facadeData["type"].ToString());
                            tempList.Add(facadeData["res_name"].ToString());
                            tempList.Add(facadeData["mat_name"].ToString());
                            tempList.Add(equipement["name"].ToString());
                            facadeList.Add(tempList);
                        }
                }
            }
        }
        
        if(sys== "map")
        {
            //mapList sys数据转换
             foreach (LuaTable map in tableData.Values)
            {
                // Each map row holds id, name and lightmaps, in that order.
                List<string> tempList = new List<string>();
                tempList.Add(map["id"].ToString());
                tempList.Add(map["name"].ToString());
                tempList.Add(map["lightmaps"].ToString());
                mapList.Add(tempList);
            }
        }
        // The raw table is returned for both names, and also for any other name, which adds no
        // rows.
        return tableData;
    }
}
