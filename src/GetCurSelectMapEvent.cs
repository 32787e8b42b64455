/*
 * Carries a map-selection type and map data; a nonzero type makes PlayerGradePanel refresh its
 * progress-tab red dot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetCurSelectMapEvent
{
    public int type;
    public cfg.MapData selectMap;
}
