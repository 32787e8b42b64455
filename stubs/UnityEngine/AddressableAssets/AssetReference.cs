// Stand-in for Unity: Addressables' AssetReference and AssetReferenceT<T>, a serialized reference to an addressable asset by its GUID (loaded through Addressables).
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReference
    {
        private string guid = "";
        private AsyncOperationHandle handle;

        public AssetReference()
        {
        }

        public AssetReference(string guid)
        {
            this.guid = guid ?? "";
        }

        public string AssetGUID => guid;

        public virtual object RuntimeKey => guid;

        public AsyncOperationHandle OperationHandle => handle;

        public Object Asset => handle.IsValid() ? handle.Result as Object : null;

        public bool IsValid() => handle.IsValid();

        public bool IsDone => handle.IsDone;

        /// <summary>
        /// Any non-empty string counts as valid here, whereas Addressables requires the key,
        /// without a sub-object suffix, to parse as a GUID.
        /// </summary>
        public virtual bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(guid);

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            if (handle.IsValid())
            {
                Debug.LogError("Attempting to load AssetReference that has already been loaded. Handle is exposed through getter OperationHandle");
                return default;
            }
            var h = Addressables.LoadAssetAsync<TObject>(RuntimeKey);
            handle = h;
            return h;
        }

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false) =>
            Addressables.InstantiateAsync(RuntimeKey, parent, instantiateInWorldSpace);

        public virtual void ReleaseAsset()
        {
            // Releasing an unloaded reference returns silently here, whereas Addressables logs a
            // warning that it cannot release a null or unloaded asset.
            if (!handle.IsValid())
                return;
            Addressables.Release(handle);
            handle = default;
        }

        public virtual void ReleaseInstance(GameObject obj) => Addressables.ReleaseInstance(obj);

        public override string ToString() => "[" + guid + "]";
    }

    [Serializable]
    public class AssetReferenceT<TObject> : AssetReference where TObject : Object
    {
        public AssetReferenceT()
        {
        }

        public AssetReferenceT(string guid) : base(guid)
        {
        }

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync() => LoadAssetAsync<TObject>();
    }
}
