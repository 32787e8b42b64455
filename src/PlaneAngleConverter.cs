/*
 * Converts an angle by 90 minus it, adding 360 when the result is negative: 30 gives 60, and 120
 * gives 330.
 */
using UnityEngine;

public static class PlaneAngleConverter
{
    public static int ToUnityAngle(int angle)
    {
        angle = 90 - angle;
        if (angle < 0)
            angle += 360;
        return angle;
    }
}
