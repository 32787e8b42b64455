/*
 * Plain data carried to a FishMapItem; progress is a 0..1 fill amount, and ChangeMapName receives
 * the index and name when the item is centred.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FishMapItemData
{
    public Int32 ID;
    public List<Int32> fishList;
    public String name;
    public float progress;
    public String icon;
    public string progressText;
    public bool unLock;
    public bool isNew;
    public bool isRedPoint;     //右上角红点
    public int index;
    public Action<int, string> ChangeMapName;
    public int levelRequired;
    public bool challengeIsOpen;   //是否是挑战赛地图
    public string challengeName;
}
