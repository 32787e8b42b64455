/*
 * Pools plain objects built with Activator.CreateInstance from objType, which needs a public
 * parameterless constructor. Destroying one only runs the base hooks, such as Dispose.
 */
using System;

namespace asap.core.common
{
    public class ObjectPool : AObjectPool
    {
        public ObjectPool(Type objType, int preloadNum,int maxSize) : base(objType, preloadNum, maxSize)
        {

        }

        protected override object newObject()
        {
            var obj = Activator.CreateInstance(objType);
            onCreateObject(obj);
            return obj;
        }

        protected override void destroyObject(object obj)
        {
            onDestroyObject(obj);
        }
    }
}
