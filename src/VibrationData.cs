/*
 * Event payload: one constructor sets a haptic type; the other sets a table id, which takes
 * priority.
 */
using GameCore;
using UnityEngine;

public class VibrationData
{
    public VibrationData(HapticTypes hapticTypes)
    {
        this.hapticTypes = hapticTypes;
    }

    public HapticTypes hapticTypes { get; set; }
    public VibrationData(int id)
    {
        this.id = id;
    }

    public int id { get; set; }
    
    
}
