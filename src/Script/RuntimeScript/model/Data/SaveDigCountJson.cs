/*
 * Serializable pair of an activity id and a dig count.
 */
using System;

namespace Script.RuntimeScript.model.Data
{
    [Serializable]
    public class SaveDigCountJson
    {
        public int ActivityId;
        public int DigCount;
    }
}
