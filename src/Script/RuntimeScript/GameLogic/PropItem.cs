/*
 * Attaches a PropData record to a scene object; GridPropData keeps one as its fly target.
 */
using cfg;
using Script.RuntimeScript.model.Data;
using UnityEngine;

namespace Script.RuntimeScript.GameLogic
{
    public class PropItem : MonoBehaviour
    {
        public PropData Data { get; set; }
    }
}
