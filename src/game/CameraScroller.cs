/*
 * Drags on this UI element pan the main camera vertically, opposite to the pointer, clamped
 * between -1 and 4.5. isDragging reports whether a drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game
{

    public class CameraScroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public bool isDragging { get; private set; }
        private float _yMax = 4.5f;
        private float _yMin = -1f;


        public void OnBeginDrag(PointerEventData eventData)
        {
            isDragging = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            var mainCam = Camera.main;
            if (mainCam != null)
            {
                var pos = mainCam.transform.position;
                var y = pos.y;
                // Pixel delta is scaled by 0.01, so a 100-pixel upward drag lowers the camera by 1
                // unit.
                y -= eventData.delta.y * 0.01f;
                pos.y = Mathf.Clamp(y, _yMin, _yMax);
                mainCam.transform.position = pos;
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            isDragging = false;
        }
    }
}
