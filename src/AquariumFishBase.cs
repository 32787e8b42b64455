/*
 * Carries the slot data whose index a fish click reports.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AquariumFishBase : MonoBehaviour
{
    public AquariumSlotData slotData;
}
