/*
 * Loads one asset at a time. It requests each direct dependency through Bundle.LoadDependencie and
 * counts their completions down. It then loads the asset's own bundle by hash, from the local path
 * when synchronous or through AssetLoader when async. Finally it hands the bundle to the asset and
 * frees itself through Bundle.ReleaseLoader.
 */
using AOT;
using UnityEngine;
namespace HotUpdate.Asset
{
    public class BundleLoader
    {
        
        public bool IsMain 
        { 
            get; 
            set; 
        }
        public bool Loading 
        { 
            get; 
            private set; 
        }
        private Asset asset;
        private int dependenciesLength;

        public BundleLoader(bool main = false)
        {
            IsMain = main;
        }

        public void Load(Asset asset)
        {
            this.asset = asset;
            // Set before the dependency requests, so that TakeLoader skips this loader while the
            // dependencies pick loaders.
            Loading = true;
            asset.DoLoad();

            var deps = Bundle.GetDependencies(asset.AssetName);
            dependenciesLength = deps != null ? deps.Length : 0;
            if (dependenciesLength > 0)
            {
                // The bound is copied into max, so completions arriving synchronously inside the
                // loop cannot cut it short; the last completion triggers DoLoad.
                for (int i = 0, max = dependenciesLength; i < max; ++i)
                {
                    Bundle.LoadDependencie(deps[i], asset.Async, OnDependenciesLoaded);
                }
            }
            else
            {
                DoLoad();
            }
        }

        private void OnDependenciesLoaded(bool success)
        {
            // The success flag is not checked; the bundle loads after the last dependency either
            // way.
            dependenciesLength--;
            if (dependenciesLength <= 0)
            {
                DoLoad();
            }
        }
        private void DoLoad()
        {
            if (asset.Async)
            {
                AssetLoader.LoadAssetBundleAsync(Bundle.GetHash(asset.AssetName), AssetTotalType.AssetBundle, OnAbLoaded);
            }
            else
            {
                OnAbLoaded(UnityEngine.AssetBundle.LoadFromFile(AssetHelper.GetLocalPath(Bundle.GetHash(asset.AssetName))));
            }
        }

        private void OnAbLoaded(AssetBundle ab)
        {
            asset.SetAssetBundle(ab);

            Loading = false;
            asset = null;
            Bundle.ReleaseLoader(this);
        }
    }

}
