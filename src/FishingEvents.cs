/*
 * Declares small message classes for fishing, map, rod, weather, buff and UI flows; most are plain
 * field holders with no logic.
 */
using asap.core;
using Cysharp.Threading.Tasks;
using game;
using System.Threading.Tasks;
using UnityEngine;

public class LoadFishListEvent { public bool isShow; }
/// <summary>
/// isChangeBGM is true unless the sender clears it.
/// </summary>
public class SetWeatherEvent { public bool isChangeBGM = true; }
public class PlayerRaindropEvent {  public string FxWaterSplash; }
public class MapShowEvent { public bool isShow; }
public class IsCancelledEvent { }
public class IsRecastEvent { public bool isRecast; }
public class ResetFishingStatusEvent 
{
    public bool restart; 
    public bool isAirDrop;
    public bool playAirdropClaim;
    public int fishItemId;
}
public class RestartShowHomeUIEvent
{
    public bool isPopupStore;
}
public class ShowNewMapEvent { }
/// <summary>
/// The constructor creates a new TaskCompletionSource for each event. The sender can then await
/// source.Task until whoever handles the event sets a result.
/// </summary>
public class ActChangeRodDataEvent
{
    public int rodId;
    public TaskCompletionSource<bool> source;

    public ActChangeRodDataEvent(int rodId)
    {
        this.rodId = rodId;
        source = new TaskCompletionSource<bool>();
    }
}
public class ChangeMapDataAsyncEvent
{
    public int mapID;
    public TaskCompletionSource<bool> source;

    public ChangeMapDataAsyncEvent(int mapID)
    {
        this.mapID = mapID;
        source = new TaskCompletionSource<bool>();
    }
}

public class ShowHomeMapEvent { public int mapID; }
/// <summary>
/// fsihId is set only through the constructor argument.
/// </summary>
public class ChangeFishDataEvent { public int fsihId; public ChangeFishDataEvent(int id) { fsihId = id; } }

public class ResetWaitTime
{
    public float waitTime;
}

public class BuffChangeEvent { }
public class CheckTargetEvent
{
    public int itemID;
}
