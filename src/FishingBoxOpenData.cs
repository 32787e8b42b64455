/*
 * Holds an id, a count and a list of item data together.
 */
using System.Collections.Generic;
using GameCore;

public class FishingBoxOpenData
{
    public int id;
    public int count;
    public List<ItemData> itemDatas;
}
