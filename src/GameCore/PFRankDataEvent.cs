/*
 * Event type that carries only an isLocal flag.
 */
using UnityEngine;

namespace GameCore
{
    public class PFRankDataEvent
    {
        public bool isLocal;
    }
}
