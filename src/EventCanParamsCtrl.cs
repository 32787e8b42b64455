/*
 * Holds the basket animation timings, in seconds, that EventCanPanel reads through
 * EventCanAct.ParamsCtrl, editable as an asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EventCanParamsCtrl", menuName = "ScriptableObjects/EventCanParamsCtrl")]
public class EventCanParamsCtrl : ScriptableObject
{
    public float BasketShowDelay;
    public float BasketSlideOutDelay;
    public float BasketSlideInDelay;
    public float BasketFlyInDelay = 1f;
    public float BasketFlyLoopDelay = 2f;
    /// <summary>
    /// Added once per empty can slot to the delay before the basket flies out and slides back in.
    /// </summary>
    public float CanPopupInterval = 0.3f;
}
