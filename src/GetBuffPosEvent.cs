/*
 * Event payload that carries a single world position as a Vector3.
 */
using game;
using UnityEngine;

public class GetBuffPosEvent
{
    public Vector3 Pos;
}
