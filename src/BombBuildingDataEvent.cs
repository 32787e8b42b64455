/*
 * Message carrying a target index; the panel relies on handlers to fill building and bomb
 * positions.
 */
using UnityEngine;

public class BombBuildingDataEvent {
    public int index;
    public BombBuilding bombBuilding;
    public Transform[] bombPos;
    public BombBuildingDataEvent(int index = -1)
    {
        this.index = index;
    }
}
