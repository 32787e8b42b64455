/*
 * Saves encoded image bytes to the device gallery through NativeGallery, asking for write
 * permission first. Each overload checks permission and asks once if the check returns Denied. If
 * that request is also denied, it logs a warning and stops. Any other check result goes straight
 * to saving. The two-argument overload runs the same flow with a fixed album name.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 截图保存
/// </summary>
public static class CaptureImageSaver
{
    /// <summary>
    /// 保存到指定目录
    /// </summary>
    public static async Task SaveImage(byte[] image, string galleryName, string imageName)
    {
        var permission = NativeGallery.CheckPermission(NativeGallery.PermissionType.Write, NativeGallery.MediaType.Image);
        if (permission == NativeGallery.Permission.Denied)
        {
            //无权限保存
            Debug.LogWarning("Check Permission Denied.");
            
            // The request is awaited, so the returned Task completes only after the answer
            // arrives; a second Denied ends the method without saving.
            permission = await NativeGallery.RequestPermissionAsync(NativeGallery.PermissionType.Write, NativeGallery.MediaType.Image);
            if (permission == NativeGallery.Permission.Denied)
            {
                Debug.LogWarning("Request Permission Denied, Image not Saved.");
                return;
            }
        }
        
        //保存到IOS和Android指定目录
        NativeGallery.SaveImageToGallery(image, galleryName , imageName);
        Debug.Log($"{imageName} saved to {galleryName}.");
    }

    /// <summary>
    /// 保存图片到相册
    /// </summary>
    public static async Task SaveImage(byte[] image, string imageName)
    {
        var permission = NativeGallery.CheckPermission(NativeGallery.PermissionType.Write, NativeGallery.MediaType.Image);
        // Album name used for every save through this overload.
        var galleryName = "fishing_travel";
        if (permission == NativeGallery.Permission.Denied)
        {
            //无权限保存
            Debug.LogWarning("Check Permission Denied.");
            
            permission = await NativeGallery.RequestPermissionAsync(NativeGallery.PermissionType.Write, NativeGallery.MediaType.Image);
            if (permission == NativeGallery.Permission.Denied)
            {
                Debug.LogWarning("Request Permission Denied, Image not Saved.");
                return;
            }
        }
        
        //保存到IOS和Android指定目录
        NativeGallery.SaveImageToGallery(image, galleryName , imageName);
        Debug.Log($"{imageName} saved to {galleryName}.");
    }
}
