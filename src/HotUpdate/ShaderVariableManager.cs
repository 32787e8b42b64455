/*
 * Buffers global shader keywords and property values and applies them around each camera's render
 * through Camera.onPreRender and Camera.onPostRender. A buffered value reaches the GPU only while
 * a camera whose tag matches it is rendering. Callers may use the static setters at any time.
 * OnEngineInit swaps in a fresh instance, dropping everything buffered, and hooks that instance's
 * callbacks. Before a camera renders, the matching values are set globally; after it renders, the
 * buffered state is reset so the next camera does not inherit it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate
{
    public class ShaderVariableManager
    {
        /// <summary>
        /// 表示 OpenGL ES 2.0 的移动设备使用该机制来渲染软粒子效果。
        /// </summary>
        public const string BF_SOFT_PARTICLE = "_BF_SOFT_PARTICLE";

        /// <summary>
        /// 表示 OpenGL ES 2.0 的移动设备使用该机制来渲染带风效果。
        /// </summary>
        public const string BF_WIND = "_BF_WIND";

        public const string BF_CASCADED_SHADOW = "_BF_CASCADED_SHADOW";


        /// <summary>
        /// Each property's tag decides, in ShaderSetGlobalValue, which camera kinds receive its
        /// value.
        /// </summary>
        public static readonly ShaderProperty BF_DEPTH_TEXTURE = new ShaderProperty("_BFDepthTexture", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_GRAB_TEXTURE = new ShaderProperty("_BFGrabTexture", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_INV_FADE = new ShaderProperty("_BFInvFade", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_SHADOW_BIAS_ID = new ShaderProperty("_BFShadowBias", CameraTag.CascadedShadow);

        public static readonly ShaderProperty BF_HAS_MAP_MATRIX_VP = new ShaderProperty("_BFHasMapMatrixVP", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_MAP_LIGHT_CAM_VP = new ShaderProperty("_BFMapLightCamVP", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_WORLD_TO_SHADOW_VP = new ShaderProperty("_BFWorldToShadowVP", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_MAP_DEPTH_TEXTURE = new ShaderProperty("_BFMapDepthTexture", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_LAND_MIP_TEXTURE = new ShaderProperty("_BFLandMipTexture", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_WORLD_TO_LAND_VP = new ShaderProperty("_BFWorldToLandVP", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_HEIGHT_SCALE_OFFSET = new ShaderProperty("_BFHeightScaleOffset", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_AMBIENT_LIGHT_COLOR = new ShaderProperty("_BFAmbientLightColor", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_CASCADED_SHADOW_MAP_TEXTURE = new ShaderProperty("_BFCascadedShadowMapTexture", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_GRASS_SHADOW_STRENGTH = new ShaderProperty("_BFGrassShadowStrength", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_BLEND_LAND_COLOR_STRENGTH = new ShaderProperty("_BFBlendLandColorStrength", CameraTag.PostEffect);

        public static readonly ShaderProperty BF_GRASS_COLLISION_BALL0 = new ShaderProperty("_BFGrassCollisionBall0", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_GRASS_COLLISION_BALL1 = new ShaderProperty("_BFGrassCollisionBall1", CameraTag.MainCamera);

        public static readonly ShaderProperty BF_GRASS_COLLISION_STRENGTH = new ShaderProperty("_BFGrassCollisionStrength", CameraTag.MainCamera);

        public static readonly ShaderProperty INDIRECT_LIGHT_AND_SHADOW_STRENGTH = new ShaderProperty("_IndirectLightShadowStrength", CameraTag.PostEffect);

        /// <summary>
        /// Absorbs setter calls made before OnEngineInit. Its callbacks are never subscribed, so
        /// values stored here are never applied.
        /// </summary>
        private static readonly ShaderVariableManager DEFAULT_VALUE = new ShaderVariableManager();

        /// <summary>
        /// 进入场景必须要重置该值
        /// </summary>
        private static ShaderVariableManager INSTANCE;

        private static ShaderVariableManager Instance
        {
            get
            {
                // Never null, so the static setters always have a target.
                return INSTANCE == null ? DEFAULT_VALUE : INSTANCE;
            }
        }

        public static void OnEngineInit()
        {
            // Always true here because of the DEFAULT_VALUE fallback. Unsubscribing the current
            // instance keeps a repeated OnEngineInit from leaving old callbacks attached.
            if (Instance != null)
            {
                Camera.onPreRender -= Instance.OnPreRender;
                Camera.onPostRender -= Instance.OnPostRender;
            }
            // The new instance starts with empty lists and dictionaries, so anything set before
            // this call is discarded.
            INSTANCE = new ShaderVariableManager();
            Camera.onPreRender += Instance.OnPreRender;
            Camera.onPostRender += Instance.OnPostRender;

            // Set directly rather than through the buffers, so OnPostRender never resets these
            // two. The second vector has x and y at 0.5 and z and w at 0.
            Shader.SetGlobalVector(BF_AMBIENT_LIGHT_COLOR.ID, Color.white);
            Shader.SetGlobalVector(INDIRECT_LIGHT_AND_SHADOW_STRENGTH.ID, new Vector4(0.5f, 0.5f));
        }

        /// <summary>
        /// enableArray and disableArray never share a key, because each keyword method moves a key
        /// out of the other list.
        /// </summary>
        private readonly List<string> enableArray = new List<string>();

        private readonly List<string> disableArray = new List<string>();

        private readonly Dictionary<ShaderProperty, float> floatArray = new Dictionary<ShaderProperty, float>(16);

        private readonly Dictionary<ShaderProperty, Vector4> vectorArray = new Dictionary<ShaderProperty, Vector4>(16);

        private readonly Dictionary<ShaderProperty, Matrix4x4> matrixArray = new Dictionary<ShaderProperty, Matrix4x4>(16);

        private readonly Dictionary<ShaderProperty, Matrix4x4[]> matrixListArray = new Dictionary<ShaderProperty, Matrix4x4[]>(16);

        private readonly Dictionary<ShaderProperty, Texture> textureArray = new Dictionary<ShaderProperty, Texture>(16);

        /// <summary>
        /// A camera is true from its OnPreRender until its OnPostRender runs. Only cameras this
        /// manager prepared get their state reset.
        /// </summary>
        private readonly Dictionary<Camera, bool> cameraDic = new Dictionary<Camera, bool>();

        /// <summary>
        /// Repeat calls are ignored. Example: DisableKeyword("A") then EnableKeyword("A") leaves A
        /// only in enableArray.
        /// </summary>
        public static void EnableKeyword(string key)
        {
            var var = Instance;
            if (var.enableArray.Contains(key))
            {
                return;
            }
            if (var.disableArray.Contains(key))
            {
                var.disableArray.Remove(key);
            }
            var.enableArray.Add(key);
        }

        public static void DisableKeyword(string key)
        {
            var var = Instance;
            if (var.disableArray.Contains(key))
            {
                return;
            }
            if (var.enableArray.Contains(key))
            {
                var.enableArray.Remove(key);
            }
            var.disableArray.Add(key);
        }

        public static void SetGlobalFloat(ShaderProperty property, float value)
        {
            // Setters only store the value. A later call with an equal property overwrites it, and
            // nothing reaches the GPU until a matching camera renders.
            Instance.floatArray[property] = value;
        }

        public static void SetGlobalVector(ShaderProperty property, Vector4 value)
        {
            Instance.vectorArray[property] = value;
        }

        public static void SetGlobalMatrix(ShaderProperty property, Matrix4x4 value)
        {
            Instance.matrixArray[property] = value;
        }

        public static void SetGlobalMatrixArray(ShaderProperty property, Matrix4x4[] value)
        {
            Instance.matrixListArray[property] = value;
        }

        public static void SetGlobalTexture(ShaderProperty property, Texture texture)
        {
            Instance.textureArray[property] = texture;
        }

        private void OnPreRender(Camera cam)
        {
            // Preview, reflection and other camera types are skipped and never marked in
            // cameraDic.
            if (cam.cameraType != CameraType.SceneView && cam.cameraType != CameraType.Game)
            {
                return;
            }
            // Tags are checked in order and the first match returns, so each camera is handled as
            // one kind only.
            if (cam.CompareTag("MainCamera"))
            {
                // Both keyword lists are reapplied every time a main or post-effect camera
                // renders.
                foreach (var key in enableArray)
                {
                    Shader.EnableKeyword(key);
                }
                foreach (var key in disableArray)
                {
                    Shader.DisableKeyword(key);
                }
                ShaderSetGlobalValue(CameraTag.MainCamera);
                cameraDic[cam] = true;
                return;
            }
            if (cam.CompareTag("PostEffect"))
            {
                foreach (var key in enableArray)
                {
                    Shader.EnableKeyword(key);
                }
                foreach (var key in disableArray)
                {
                    Shader.DisableKeyword(key);
                }
                ShaderSetGlobalValue(CameraTag.PostEffect);
                cameraDic[cam] = true;
                return;
            }
            // Shadow cameras get matching values but no keyword changes.
            if (cam.CompareTag("CascadedShadow"))
            {
                ShaderSetGlobalValue(CameraTag.CascadedShadow);
                cameraDic[cam] = true;
                return;
            }
        }

        private void OnPostRender(Camera cam)
        {
            // Cameras never marked in OnPreRender, or already restored, return early, so the reset
            // runs once per prepared render.
            if (cameraDic.TryGetValue(cam, out bool enable))
            {
                if (!enable)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            cameraDic[cam] = false;
            // The reset covers every buffered entry whatever its tag. Enabled keywords are
            // switched off, floats and vectors go to zero, matrices to identity and textures to
            // null. Disabled keywords and matrix arrays stay as they were set.
            foreach (var key in enableArray)
            {
                Shader.DisableKeyword(key);
            }
            foreach (var item in floatArray)
            {
                Shader.SetGlobalFloat(item.Key.ID, 0);
            }
            foreach (var item in vectorArray)
            {
                Shader.SetGlobalVector(item.Key.ID, Vector4.zero);
            }
            foreach (var item in matrixArray)
            {
                Shader.SetGlobalMatrix(item.Key.ID, Matrix4x4.identity);
            }
            foreach (var item in textureArray)
            {
                Shader.SetGlobalTexture(item.Key.ID, null);
            }
        }

        private void ShaderSetGlobalValue(CameraTag tag)
        {
            foreach (var item in floatArray)
            {
                // A value is applied only when every bit of the property's tag is also set in the
                // given camera tag.
                if ((item.Key.CurrentTag & tag) == item.Key.CurrentTag)
                {
                    Shader.SetGlobalFloat(item.Key.ID, item.Value);
                }
            }
            foreach (var item in vectorArray)
            {
                if ((item.Key.CurrentTag & tag) == item.Key.CurrentTag)
                {
                    Shader.SetGlobalVector(item.Key.ID, item.Value);
                }
            }
            foreach (var item in matrixArray)
            {
                if ((item.Key.CurrentTag & tag) == item.Key.CurrentTag)
                {
                    Shader.SetGlobalMatrix(item.Key.ID, item.Value);
                }
            }
            foreach (var item in matrixListArray)
            {
                if ((item.Key.CurrentTag & tag) == item.Key.CurrentTag)
                {
                    Shader.SetGlobalMatrixArray(item.Key.ID, item.Value);
                }
            }
            foreach (var item in textureArray)
            {
                if ((item.Key.CurrentTag & tag) == item.Key.CurrentTag)
                {
                    Shader.SetGlobalTexture(item.Key.ID, item.Value);
                }
            }
        }
    }

    /// <summary>
    /// Identifies a shader property by its Shader.PropertyToID value, which is also its hash code.
    /// Dictionaries therefore treat two properties with the same name as one key, whatever their
    /// tags.
    /// </summary>
    public struct ShaderProperty : IEquatable<ShaderProperty>
    {
        public int ID { get; private set; }

        public CameraTag CurrentTag { get; private set; }

        private int stringHashCode;

        public ShaderProperty(string shaderProperty, CameraTag tag)
        {
            // A null or empty name gives ID 0 and tag All without calling PropertyToID.
            if (string.IsNullOrEmpty(shaderProperty))
            {
                stringHashCode = 0;
                ID = 0;
                CurrentTag = CameraTag.All;
                return;
            }
            stringHashCode = shaderProperty.GetHashCode();
            ID = Shader.PropertyToID(shaderProperty);
            CurrentTag = tag;
        }

        public readonly bool Equals(ShaderProperty other)
        {
            // Equality compares only ID and ignores CurrentTag and stringHashCode.
            return ID == other.ID;
        }

        public override readonly bool Equals(object obj)
        {
            if (obj is ShaderProperty p)
            {
                return Equals(p);
            }
            return false;
        }

        public override readonly int GetHashCode()
        {
            return ID;
        }

        public static bool operator ==(ShaderProperty c1, ShaderProperty c2)
        {
            return c1.Equals(c2);
        }

        public static bool operator !=(ShaderProperty c1, ShaderProperty c2)
        {
            return !c1.Equals(c2);
        }
    }
}
