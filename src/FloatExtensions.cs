/// <summary>
/// Class with extension methods for floats
/// </summary>
using UnityEngine;

public static class FloatExtensions
{

    public static string ToPercentageString(this float value)
    {
        // Rounds to the nearest whole percent: 0.256 gives 26 and then "26%".
        int percentage = Mathf.RoundToInt(value*100);
        return string.Format("{0}%", percentage);
    }
}
