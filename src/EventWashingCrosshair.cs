/*
 * MonoBehaviour whose Start and Update callbacks contain no code.
 */
using UnityEngine;

/// <summary>
/// 洗船事件准心
/// </summary>
public class EventWashingCrosshair : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {

    }
}
