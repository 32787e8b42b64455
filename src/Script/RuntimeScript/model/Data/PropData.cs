/*
 * Holds a prop id, an IsOk flag and a local position, deserialised from scene JSON.
 */
using UnityEngine;

namespace Script.RuntimeScript.model.Data
{
    public class PropData
    {
        public int PropId;
        public bool IsOk;
        public Vector3 LocalPos = Vector3.zero;
    }
}
