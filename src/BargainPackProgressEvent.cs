/*
 * Plain message holding a progress type and an amount to add.
 */
using cfg;
using game;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

public class BargainPackProgressEvent
{
    public int type;
    public int addProgress;
}
