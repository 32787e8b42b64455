// Stand-in for Unity: AssetBundle and its requests; loads complete on the spot: a TextAsset read from Assets/ when the name is a file there, else a blank of the asked type.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private string path;

        internal AssetBundle()
        {
        }

        /// <summary>Always a bundle: what it holds is looked up in Assets/ when an asset is asked for.</summary>
        public static AssetBundle LoadFromFile(string path) =>
            new AssetBundle { path = path ?? "", name = Path.GetFileName(path ?? "") };

        public bool isStreamedSceneAssetBundle => false;

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

        public Object LoadAsset(string name, Type type)
        {
            // The asset beside the bundle's file in Assets/ first, then the name alone.
            string dir = Path.GetDirectoryName(path) ?? "";
            string besides = dir.Length > 0 ? Assets.FindFile(Path.Combine(dir, name)) : null;
            return Assets.Load(type, besides ?? name);
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var request = new AssetBundleRequest { asset = LoadAsset(name, type) };
            EngineLoop.NextFrame(request.Complete);
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
        internal AssetBundleManifest()
        {
        }

        public string[] GetDirectDependencies(string assetBundleName) => new string[0];

        /// <summary>A bundle's content hash: here the hash of its name.</summary>
        public Hash128 GetAssetBundleHash(string assetBundleName) => Hash128.Compute(assetBundleName ?? "");
    }
}
