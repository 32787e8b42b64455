/*
 * Plain message classes, one carrying a fishing behaviour and one a show or hide flag.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using DG.Tweening;
using System.Reflection.Emit;
using UnityEngine.UI;
using asap;
using UnityEngine.EventSystems;
using asap.playfab;

public class GetFishingBehaviorB
{
    public FishingBehaviorB fishingBehavior;
}
public class ShowHandEvent
{
    public bool isShow;
}
