/*
 * Turns a global custom-shadow shader keyword on or off and, while it is on, pushes the serialized
 * strength and offset into two global shader floats. UpdateParams does all of this through
 * `Shader` globals, so it reaches every shader that reads these names and never touches the
 * material it is given. OnDestroy turns the keyword off again so it does not stay on after the
 * component is gone.
 */
using UnityEngine;
namespace HotUpdate.Render
{
    public class ShadowRender : BaseRender
    {
        /// <summary>
        /// 阴影强度
        /// </summary>
        [Range(0f, 2f)]
        public float shadowStrength = 1f;

        /// <summary>
        /// 偏移量
        /// </summary>
        [Range(-2f, 2f)]
        public float shadowOffset;

        [SerializeField]
        private bool enable;

        /// <summary>
        /// 序列化的开关
        /// </summary>
        protected override bool SerializedEnable => enable;

        private static readonly int SFSHADOW_ATTEN = Shader.PropertyToID("_SFShadowAtten");
        private static readonly int SFSHADOW_OFFSET = Shader.PropertyToID("_SFShadowOffset");
        /// <summary>
        /// Toggled with Shader.EnableKeyword and Shader.DisableKeyword, so it is a global keyword
        /// and not one set per material.
        /// </summary>
        private const string ENABLE_CUSTOM_SHADOW = "_ENABLE_CUSTOM_SHADOW";

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Without this line the keyword would stay enabled for all shaders after this
            // component is destroyed.
            Shader.DisableKeyword(ENABLE_CUSTOM_SHADOW);
        }

        /// <summary>
        /// 更新参数
        /// </summary>
        public override bool UpdateParams(Material final)
        {
            // The `final` material is ignored, and both branches return false.
            if (Enable)
            {
                Shader.EnableKeyword(ENABLE_CUSTOM_SHADOW);
                Shader.SetGlobalFloat(SFSHADOW_ATTEN, shadowStrength);
                Shader.SetGlobalFloat(SFSHADOW_OFFSET, shadowOffset);
            }
            else
            {
                Shader.DisableKeyword(ENABLE_CUSTOM_SHADOW);
            }

            return false;
        }

        public override string ToString()
        {
            return "ShadowRender";
        }

        /// <summary>
        /// 开关改变
        /// </summary>
        private void OnEnableChange()
        {
            // Any change to the serialized switch resets the running state to -1.
            RunningEnableState = -1;
        }
    }
}
