/*
 * Holds an ID and a local position; DinggingSceneData loads arrays of it from JSON.
 */
using UnityEngine;

namespace Script.RuntimeScript.model.Data
{
    public class BroadData
    {
        public int ID = 201;
        public Vector3 LocalPos = Vector3.zero;
    }
}
