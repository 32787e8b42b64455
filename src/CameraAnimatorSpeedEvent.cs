/*
 * Message object with one float, Speed, that starts at 1.
 */
using UnityEngine;

public class CameraAnimatorSpeedEvent
{
    public float Speed = 1f;
}
