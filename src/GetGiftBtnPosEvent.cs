using UnityEngine;

// ReSharper disable once CheckNamespace
public class GetGiftBtnPosEvent
{
    /// <summary>
    /// Filled in by whoever answers the event.
    /// </summary>
    public Vector3 Pos;

    public float width;
}
