/*
 * Loads a scene in two steps. AssetModule.Ins.LoadAsync first fetches the asset at
 * Scene/LoadUnity/<name>.unity, and only then is the scene loaded additively by name through
 * SceneManager. fail runs when the asset is null or the scene cannot be found by name afterwards;
 * success receives the found scene.
 */
using System;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotUpdate
{
    public static class SceneUtil
    {
        public static int SceneLoadAsync(string name,Action<Scene> success, Action fail = null, LoadSceneMode loadSceneMode = LoadSceneMode.Additive, LocalPhysicsMode localPhysicsMode = LocalPhysicsMode.None)
        {
            return AssetModule.Ins.LoadAsync<UnityEngine.Object>("Scene/LoadUnity/" + name + ".unity", (int ser, UnityEngine.Object asset) =>
            {
                if (asset == null)
                {
                    fail?.Invoke();
                    return;
                }
                SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive).completed += (AsyncOperation operation) =>
                {
                    var scene = SceneManager.GetSceneByName(name);
                    if (scene.IsValid())
                    {
                        success?.Invoke(scene);
                    }
                    else
                    {
                        fail?.Invoke();
                    }
                };
            });
        }
    }
}
