/*
 * Converts between textures and base64 strings holding encoded image data.
 */
using UnityEngine;
using System;

namespace HotUpdate.Play
{
    /// <summary>
    /// 贴图转base64
    /// </summary>
    public static class TextureUtils
    {
        //base64 转Texture
        public static Texture2D Base642Texture(string base64Str)
        {
            // LoadImage resizes the texture to the decoded image's size, so the initial 1×1 does
            // not limit it; Convert.FromBase64String throws FormatException on invalid base64.
            Texture2D texture = new Texture2D(1, 1);
            // Base64 字符串转换为字节数组
            byte[] imageBytes = Convert.FromBase64String(base64Str);

            // 加载图片数据到纹理
            texture.LoadImage(imageBytes);
            return texture;
        }

        public static string Texture2Base64Str(Texture2D texture)
        {
            // The output is PNG data, which Base642Texture can load back; EncodeToPNG needs a
            // readable texture.
            byte[] bytes = texture.EncodeToPNG();
            return Convert.ToBase64String(bytes);
        }
    }
}
