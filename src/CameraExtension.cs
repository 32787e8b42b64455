/*
 * Extension that works only on the main camera: it appends the UI manager's UI camera to that
 * camera's URP camera stack, doing nothing if either camera is missing.
 */
using GameCore;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public static class CameraExtension
{
    public static void SetCamStack(this Camera cam)
    {
        if(cam != Camera.main)
        {
            return ;
        }

        Camera target = null;
        if (UIManager.Instance != null)
        {
            target = UIManager.Instance.UICamera;
        }

        if (target != null)
        {
            var list = cam.GetUniversalAdditionalCameraData().cameraStack;
            // The Contains check lets repeated calls run without stacking the same UI camera
            // twice.
            if (!list.Contains(target))
            {
                list.Add(target);
            }
        }
    }

}
