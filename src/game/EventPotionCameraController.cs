/*
 * Declares private storage for a main camera with its viewport rect, field of view, local scale,
 * rotation and position, plus a canvas render mode that defaults to screen-space camera and a
 * current camera.
 */
using Cinemachine;
using UnityEngine;

namespace game
{
    public class EventPotionCameraController : MonoBehaviour
    {
        private Camera m_Main;

        private RenderMode m_CanvasRenderMode = RenderMode.ScreenSpaceCamera;
        private Rect m_MainRect;
        private float m_MainFOV;
        private Vector3 m_MainLocalScale;
        private Quaternion m_MainRotation;
        private Vector3 m_MainPosition;

        private Camera m_CurCamera;

        private void Awake()
        {
        }

        private void OnDestroy()
        {
        }
    }
}
