/*
 * Holds a map record, team and scene ids, and level and power requirements.
 */
using UnityEngine;

namespace HotUpdate.Play
{
public struct TeamZhaoMuData
{
    public MapBaseDB db;
    public int teamId;
    public int sceneId;
    public int needLevel;
    public long needPower;
}
}
