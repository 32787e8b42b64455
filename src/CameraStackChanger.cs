/*
 * In Awake, adds the UI manager's UI camera to the URP camera stack of the camera on this object,
 * if it is not already there. It skips when no UI manager or UI camera exists. Unlike the
 * CameraExtension method, it does not require the main camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// RequireComponent keeps a Camera on this object, so the GetComponent call in Awake has one to
/// find.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraStackChanger : MonoBehaviour
{
    Camera _cam;
    private void Awake()
    {
        _cam = GetComponent<Camera>();
        Camera target = null;
        if(GameCore.UIManager.Instance != null)
        {
            target = GameCore.UIManager.Instance.UICamera;
        }
        if (_cam != null && target != null)
        {
            var list = _cam.GetUniversalAdditionalCameraData().cameraStack;
            if (!list.Contains(target))
            {
                list.Add(
                    GameCore.UIManager.Instance.UICamera
                    );
            }
        }

    }
}
