/*
 * Holds the player's infinite-building progress and converts it to and from a flat comma-separated
 * string. The progress is the level, step, levels per stage, last hanging block and placed block
 * records. UploadData serializes the state, stores it on the player data and pushes it to remote
 * user data, while DownloadData restores it from such a string. The string holds four integers
 * followed by three fields per block, which is why Deserialize requires a length of 4 plus a
 * multiple of 3. Block height and prefab are looked up from the config tables by ID on every read.
 */
using asap.core;
using cfg;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class InfiniteBuildingData
{
    #region 建筑建设

    /// <summary>
    /// 建造价格
    /// </summary>
    public int ConstructPrice 
    {
        get 
        {
            List<MapData> mapDataList = GContext.container.Resolve<Tables>().TbMapData.DataList;
            // Takes the last map entry's construction cost, scales it by the cash multiplier at
            // index Step and truncates the result to int. Step must be a valid index into that
            // list.
            return (int)(mapDataList[mapDataList.Count - 1].ConstrutionCost * GContext.container.Resolve<Tables>().TbConstructionInfiniteConfig.CashMagList[Step]);
        }
    }

    #endregion


    #region 数据相关

    public int Lvl;   // 当前等级
    public int Step = 0;  // 石头当前高度

    public int StepLvl = 1;  // 每关等级数 - 通过配置表调整

    public List<BlockRecord> Record = new List<BlockRecord>();

    public int LastHangingBlock = -1;

    private string Serialize() 
    {
        StringBuilder sB = new StringBuilder();
        sB.Append(string.Format("{0},{1},{2},{3},",
            Lvl, Step, StepLvl, LastHangingBlock));
        foreach (var item in Record) 
        {
            sB.Append(item.ToString() + ",");
        }
        // Trim drops the comma after the last field, so with no records the output is, for
        // example, "3,2,1,-1".
        return sB.ToString().Trim(',');
    }
    /// <summary>
    /// 由string反序列化数据信息
    /// </summary>
    /// <param name="s"></param>
    public void Deserialize(string s) 
    {
        var spStr = s.Split(',');
        // For example, "3,2,1,-1,5,0.5,2" splits into 7 parts. Since 7 % 3 == 1, it holds exactly
        // one record; on a bad length the current state is left untouched.
        if (spStr == null || spStr.Length < 4 || spStr.Length % 3 != 1) 
        {
            Debug.LogWarning($"string \"{s}\" cannot be deserialized.");
            return;
        }

        Lvl = int.Parse(spStr[0]);
        Step = int.Parse(spStr[1]);
        StepLvl = int.Parse(spStr[2]);
        LastHangingBlock = int.Parse(spStr[3]);
        Record = new List<BlockRecord>();

        for (int i = 4; i < spStr.Length; i += 3) 
        {
            // Positions are parsed with the invariant culture to match BlockRecord.ToString, and a
            // non-numeric part makes the parse throw partway through.
            Record.Add(new BlockRecord(int.Parse(spStr[i]), float.Parse(spStr[i + 1], CultureInfo.InvariantCulture), float.Parse(spStr[i + 2], CultureInfo.InvariantCulture)));
        }
    }
    /// <summary>
    /// 上传数据到服务器 - 当前暂时只支持InfiniteBuildingData
    /// </summary>
    public void UploadData()
    {
        string data = Serialize();

        GContext.container.Resolve<GameCore.PlayerData>().InfiniteBuildingData = data;
        PlayFabMgr.Instance.UpdateUserDataValue("InfiniteBuildingData", data, true);
    }
    /// <summary>
    /// 从服务器返回数据
    /// </summary>
    /// <param name="s"></param>
    public void DownloadData(string s) 
    {
        Deserialize(s);
    }

    /// <summary>
    /// 数据存储用的结构
    /// </summary>
    public struct BlockRecord 
    {
        public readonly int ID;
        public Vector2 Pos;

        public readonly float Height => GContext.container.Resolve<Tables>().TbConstructionUnits[ID].Height;
        public readonly string PrefabID => GContext.container.Resolve<Tables>().TbConstructionUnits[ID].Prefab;

        public BlockRecord(int id = 0, float x = 0f, float y = 0f)
        {
            ID = id;
            Pos = new Vector2(x, y);
        }
        public BlockRecord(int id = 0, Vector2 pos = new Vector2()) 
        {
            ID = id;
            Pos = pos;
        }

        public override readonly string ToString()
        { 
            // Invariant formatting keeps the decimal separator a dot, so commas stay field
            // separators in any locale.
            return FormattableString.Invariant($"{ID},{Pos.x},{Pos.y}");
        }
    }

    #endregion
}
