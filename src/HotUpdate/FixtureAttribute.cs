/*
 * Odin ShowInInspector attribute for fields and properties, adding no behavior of its own.
 */
using System;
using Sirenix.OdinInspector;

namespace HotUpdate
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FixtureAttribute : ShowInInspectorAttribute
    {
        public FixtureAttribute()
        {

        }
    }
}
