/*
 * Static wrappers over Addressables scene loading and unloading. The unload helper takes the
 * handle returned by the load. By default it lets Addressables release that handle once unloading
 * completes.
 */
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

public class SceneTools
{
    /// <summary>
    /// Shared static slot for a scene handle; neither method here reads or sets it.
    /// </summary>
    public static AsyncOperationHandle<SceneInstance> asyncOperationHandle;

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="key">场景地址</param>
    /// <param name="loadMode">场景加载模式</param>
    public static AsyncOperationHandle<SceneInstance> LoadSceneAsyncByAddressables(string key, LoadSceneMode loadMode)
    {
        return Addressables.LoadSceneAsync(key, loadMode);
    }

    /// <summary>
    /// 异步卸载场景
    /// </summary>
    /// <param name="handle">资源</param>
    /// <param name="autoReleaseHandle">是否自动释放资源</param>
    public static AsyncOperationHandle<SceneInstance> UnloadSceneAsyncByAddressables(AsyncOperationHandle<SceneInstance> handle, bool autoReleaseHandle = true)
    {
        return Addressables.UnloadSceneAsync(handle, autoReleaseHandle);
    }
}
