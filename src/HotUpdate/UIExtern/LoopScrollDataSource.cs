/*
 * Abstract binder that fills the cell at a transform with the data for a given index.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    public abstract class LoopScrollDataSource
    {
        public abstract void ProvideData(Transform transform, int idx, LoopScrollRect scrollRect);
    }
}
