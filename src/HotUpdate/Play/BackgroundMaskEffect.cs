/*
 * Drives a pulsing colour on the child renderer named "Mask". SetChangeColor picks a matching mask
 * and background colour and an interval. While Running is true, each frame blends between the two
 * colours. Awake must run before SetChangeColor, which otherwise logs an error and does nothing.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class BackgroundMaskEffect:MonoBehaviour
    {
        public bool Running { get; set; }
        public Color[] maskColors = new Color[5];
        public Color[] backgroundColors = new Color[5];

        private const string PROPERTY_COLOR = "_Color";
        private MaterialPropertyBlock propertyBlock;
        private MeshRenderer maskMeshRenderer;

        private Color maskColor;
        private Color backgroundColor;
        private float changeColorIntervalTime;
        private float curTime;

        private void Awake()
        {
            maskMeshRenderer = transform.Find("Mask").GetComponent<MeshRenderer>();
            propertyBlock    = new MaterialPropertyBlock();
        }

        private void Update()
        {
            Flicker();
        }

        public void SetChangeColor(int color, float intervalTime)
        {
            if (maskMeshRenderer == null || propertyBlock == null)
            {
                LogUtil.LogError("背景遮罩效果异常：还未初始化");
                return;
            }

            // The incoming colour index is 1-based, so 3 reads entry 2 of both arrays. A value
            // above the array length falls back to entry 0 with a 0.05 s interval.
            if (color > maskColors.Length)
            {
                LogUtil.LogError($"背景遮罩效果异常：传入的颜色索引超过颜色数组长度：{color}={maskColors.Length}");
                color = 0;
                changeColorIntervalTime = 0.05f;
            }
            else
            {
                color--;
                changeColorIntervalTime = intervalTime;
            }
            
            maskColor       = maskColors[color];
            backgroundColor = backgroundColors[color];
            // Resetting the timer restarts the pulse from the background colour, which is also
            // applied at once below.
            curTime = 0;

            ModifyColor(maskMeshRenderer, backgroundColor);
        }

        private void Flicker()
        {
            if (Running)
            {
                // PingPong over curTime / interval runs 0→1→0. With interval 0.5 and curTime 0.75
                // the blend factor is 0.5, on the way back.
                curTime += Time.unscaledDeltaTime;
                ModifyColor(maskMeshRenderer, Color.Lerp(backgroundColor, maskColor, Mathf.PingPong(curTime / changeColorIntervalTime, 1f)));
            }
        }
        
        private void ModifyColor(MeshRenderer meshRenderer,Color color)
        {
            // Reading the renderer's current block first keeps any other properties already set on
            // it. The block changes the colour without creating a material instance.
            meshRenderer.GetPropertyBlock(propertyBlock);
            propertyBlock.SetColor(PROPERTY_COLOR,color);
            meshRenderer.SetPropertyBlock(propertyBlock); 
        }

    }
}
