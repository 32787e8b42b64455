/*
 * Loads the shader asset bundle asynchronously, warms up each shader variant collection listed in
 * a VariantListPath asset inside it, and registers the bundle's GlobalShaderAsset. Start chooses
 * the bundle path, and the bundle callback hands off to LoadVariantListPath, which runs
 * synchronously. The pre callback announces work units and loaded reports finished ones. With n ≥
 * 1 paths both sum to n + 3 (3 paths give 6 and 6); with no paths both sum to 2.
 */
using AOT;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate
{
    public class ShaderLoader
    {
        /// <summary>
        /// Kept after the async load so LoadVariantListPath can load assets from it. It is assigned
        /// even when the load returns null.
        /// </summary>
        private AssetBundle ab;

        /// <summary>
        /// 初始化Shader管理
        /// 该函数需要在资源初始化Init完成以后调用
        /// 此时进入游戏界面，需要加载一些预先设置的Shader Variants Collection资源
        /// </summary>
        public void Start(System.Action<int> pre, System.Action<int> loaded)
        {
            // Only the bundle path is handled. Otherwise an error is logged and neither callback
            // fires.
            if (AssetHelper.IsLoadFromBundle == true)
            {
                LoadShaderAssetBundle(pre, loaded);
            }
            else
            {
                LogUtil.LogError("理论上不会进入此逻辑，需要检查！！！");
            }
        }

        private void LoadShaderAssetBundle(System.Action<int> pre, System.Action<int> loaded)
        {
            pre?.Invoke(1);
            // 加载资源
            AssetLoader.LoadAssetBundleAsync(Bundle.GetHash("shader.ab"), AssetTotalType.Normal,ab =>
            {
                this.ab = ab;
                // A null bundle ends the chain here, so loaded is never invoked.
                if (ab != null)
                {
                    this.LoadVariantListPath(pre, loaded);
                }
            });
        }

        private void LoadVariantListPath(System.Action<int> pre, System.Action<int> loaded)
        {
            if (pre !=null)
                pre(1);

            var path = "Assets/Game/AssetDatabase/Shader/ShaderVariantCollection/VariantCollectPathList.asset";
            // LoadAsset is synchronous, so every collection below is loaded and warmed before this
            // method returns.
            var VariantCollectPathList = this.ab.LoadAsset< VariantListPath >(path);

            LogUtil.LogInfo($"加载Shader变体列表路径的Asset资源：{VariantCollectPathList.ShaderVariantPathList.Length}");
            if (pre != null)
                pre(VariantCollectPathList.ShaderVariantPathList.Length);

            for (int i = 0, iMax = VariantCollectPathList.ShaderVariantPathList.Length; i < iMax; i++)
            {
                LogUtil.LogInfo("加载Shader变体收集Asset：" + VariantCollectPathList.ShaderVariantPathList[i]);
                var shaderCollectUnity = ab.LoadAsset<ShaderVariantCollection>(VariantCollectPathList.ShaderVariantPathList[i]);
                if (shaderCollectUnity != null)
                {
                    shaderCollectUnity.WarmUp();
                }

                // The global shader asset is loaded and registered only in the first iteration. An
                // empty path list therefore leaves GlobalShaderAsset without an instance.
                if (i == 0)
                {
                    if (pre != null)
                        pre(1);

                    LogUtil.LogInfo("加载Shader全局Asset：Assets/Game/AssetDatabase/Material/ShaderAssets.asset");
                    var shaderAssetUnity = ab.LoadAsset<GlobalShaderAsset>("Assets/Game/AssetDatabase/Material/ShaderAssets.asset");
                    if (shaderAssetUnity != null)
                    {
                        shaderAssetUnity.Init();
                    }
                    // 加载材质
                    if (loaded != null)
                        loaded(1);
                }

                if (loaded != null)
                    loaded(1);
            }
            // These last two units bring the loaded total level with the pre total.
            if (loaded != null)
                loaded(2);
        }
    }
}
