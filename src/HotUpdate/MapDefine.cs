/*
 * Defines map data types: a serializable struct that holds hash and path strings with two int
 * counters, enums for how map items are handled and when loading happens, and a delegate that is
 * called with a cell, an item and a culled flag.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    [Serializable]
    public struct MapPathAbItem
    {
        public string hash;
        public string path;
        public int useCount;
        public int priority;
    }

    public enum MapItemInfoType
    {
        //普通
        OnlyDistance,
        //静态合批
        StaticGpuInstance,
        //动态合批
        DynamicGpuInstance
    }

    public enum LoaderType
    {
        FirstLoad, //初始化加载
        EnterLoad, //进地图加载
        MapLoad, //战斗加载
    }

    /// <summary>
    /// Callbacks of this type get the culled flag as a separate argument, so one handler can deal
    /// with both entering and leaving view.
    /// </summary>
    public delegate void RangeOfVisibilityAction(MapCellInfo cell, MapItemInfo item, bool culled);
}
