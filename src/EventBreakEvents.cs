/*
 * Message types for the event aggregator: two empty signals, for ticket updates and for
 * insufficient tickets, and one message carrying a block, unblock or strong-unblock input
 * operation.
 */
using System.Collections.Concurrent;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCore;
using Newtonsoft.Json;
using PlayFab;
using UniRx;
using UnityEngine;
using asap.core;
using game;


public class EventBreakTicketUpdate
{ }

public class EventBreakInsufficientTicket
{ }

public class EventBreakBlockInput
{
    public EEventBreakBlockInputOepration BlockOperation;

    public EventBreakBlockInput(EEventBreakBlockInputOepration bo)
    {
        BlockOperation = bo;
    }
}
