/*
 * Defines the drill view contract for entering, drilling, building the drill tween, reading its
 * height and initialising.
 */
using DG.Tweening;
using UnityEngine;

public abstract class EventBreakDrillDisplay : MonoBehaviour
{
    public abstract void PlayEnter(Vector3 startPos);
    public abstract void PlayDrill(float readyDuration = 0);
    public abstract Tween GetDrillTween(Vector3 endPos, float duration);
    public abstract float Y { get; }
    public abstract void Init();
}
