/*
 * Attaches a BroadData record to a scene object for other code to read.
 */
using cfg;
using Script.RuntimeScript.model.Data;
using UnityEngine;

namespace Script.RuntimeScript.GameLogic
{
    public class BroadItem : MonoBehaviour
    {
        public BroadData Data { get; set; }
    }
}
