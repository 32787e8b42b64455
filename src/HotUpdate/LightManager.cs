/*
 * Looks up the scene's named light objects once and exposes their Light components. Only the
 * directional, scene and UI model lights are assigned, and the UI model light's intensity is set
 * to 1.2.
 */
using AOT;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 灯光管理器
    /// </summary>
    public class LightManager : Singleton<LightManager>
    {
        /// <summary>
        /// 主光源
        /// </summary>
        public Light DirectionalLight
        {
            get;
            private set;
        }
        /// <summary>
        /// 场景光
        /// </summary>
        public Light SceneLight
        {
            get;
            private set;
        }
        /// <summary>
        /// 补光
        /// </summary>
        public Light IndirectLight
        {
            get;
            private set;
        }
        /// <summary>
        /// 补光2
        /// </summary>
        public Light Indirect2Light
        {
            get;
            private set;
        }
        /// <summary>
        /// UI模型光
        /// </summary>
        public Light UIModelLight
        {
            get;
            private set;
        }

        /// <summary>
        /// GameObject.Find returns null when no active object has the given name, so a missing or
        /// inactive light object makes the following GetComponent call throw.
        /// </summary>
        public override void Initialize()
        {
            //获取灯光
            DirectionalLight = GameObject.Find("DirectionalLight").GetComponent<Light>();
            SceneLight = GameObject.Find("SceneLight").GetComponent<Light>();
            UIModelLight = GameObject.Find("UIModelLight").GetComponent<Light>();
            UIModelLight.intensity = 1.2f;
        }
    }
}
